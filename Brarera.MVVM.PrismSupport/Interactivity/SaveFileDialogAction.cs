/*
 * Wraps the WPF SaveFileDialog as a trigger action that is driven by an interaction request. When
 * a request arrives, InvokeAction builds a dialog and fills each setting from the request context
 * first, then from this action's own properties, and otherwise keeps the dialog's default. It
 * shows the dialog modally and reports the result as the Confirmed flag on a Confirmation context.
 * It then copies every dialog setting and result back onto both the request and the action before
 * invoking the callback. Because the action's properties are overwritten after each run, they act
 * as the fallback values for the next run.
 */
using System.Collections.Generic;
using System.Windows;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Win32;

namespace Brarera.MVVM.PrismSupport.Interactivity
{
	/// <summary>
	/// Invoke SaveFileDialog
	/// </summary>
	/// <example>
	/// <i:SaveFileDialogAction Title="Save File" Filter="*.* すべてのファイル(*.*)|*.*" />
	/// </example>
	public class SaveFileDialogAction : DispatcherTriggerAction
	{
		/// <summary>
		/// Each nullable setting uses null to mean "not specified here", which lets the dialog's
		/// own default win when neither the request nor the action supplies a value.
		/// </summary>
		public bool? CreatePrompt
		{
			get { return (bool?)GetValue(CreatePromptProperty); }
			set { SetValue(CreatePromptProperty, value); }
		}


		public bool? OverwritePrompt
		{
			get { return (bool?)GetValue(OverwritePromptProperty); }
			set { SetValue(OverwritePromptProperty, value); }
		}

		public bool? AddExtension
		{
			get { return (bool?)GetValue(AddExtensionProperty); }
			set { SetValue(AddExtensionProperty, value); }
		}

		public bool? CheckFileExists
		{
			get { return (bool?)GetValue(CheckFileExistsProperty); }
			set { SetValue(CheckFileExistsProperty, value); }
		}

		public bool? CheckPathExists
		{
			get { return (bool?)GetValue(CheckPathExistsProperty); }
			set { SetValue(CheckPathExistsProperty, value); }
		}

		public string DefaultExt
		{
			get { return (string)GetValue(DefaultExtProperty); }
			set { SetValue(DefaultExtProperty, value); }
		}

		public bool? DereferenceLinks
		{
			get { return (bool?)GetValue(DereferenceLinksProperty); }
			set { SetValue(DereferenceLinksProperty, value); }
		}

		/// <summary>
		/// Only ever written after the dialog closes and never passed into the dialog, so this
		/// works as an output of the last run.
		/// </summary>
		public string SafeFileName
		{
			get { return (string)GetValue(SafeFileNameProperty); }
			set { SetValue(SafeFileNameProperty, value); }
		}

		public string[] SafeFileNames
		{
			get { return (string[])GetValue(SafeFileNamesProperty); }
			set { SetValue(SafeFileNamesProperty, value); }
		}

		/// <summary>
		/// Serves as both input and output: it supplies the proposed file name, and afterwards
		/// holds the chosen path, or null if the user cancelled.
		/// </summary>
		public string FileName
		{
			get { return (string)GetValue(FileNameProperty); }
			set { SetValue(FileNameProperty, value); }
		}

		/// <summary>
		/// Output only, like SafeFileNames: it is filled from the dialog after it closes and is
		/// never applied to it.
		/// </summary>
		public string[] FileNames
		{
			get { return (string[])GetValue(FileNamesProperty); }
			set { SetValue(FileNamesProperty, value); }
		}

		public string Filter
		{
			get { return (string)GetValue(FilterProperty); }
			set { SetValue(FilterProperty, value); }
		}

		public int? FilterIndex
		{
			get { return (int?)GetValue(FilterIndexProperty); }
			set { SetValue(FilterIndexProperty, value); }
		}

		public string InitialDirectory
		{
			get { return (string)GetValue(InitialDirectoryProperty); }
			set { SetValue(InitialDirectoryProperty, value); }
		}

		public bool? RestoreDirectory
		{
			get { return (bool?)GetValue(RestoreDirectoryProperty); }
			set { SetValue(RestoreDirectoryProperty, value); }
		}

		public string Title
		{
			get { return (string)GetValue(TitleProperty); }
			set { SetValue(TitleProperty, value); }
		}

		public bool? ValidateNames
		{
			get { return (bool?)GetValue(ValidateNamesProperty); }
			set { SetValue(ValidateNamesProperty, value); }
		}

		/// <summary>
		/// Passed to the dialog as a reference, so the list itself is not copied.
		/// </summary>
		public IList<FileDialogCustomPlace> CustomPlaces
		{
			get { return (IList<FileDialogCustomPlace>)GetValue(CustomPlacesProperty); }
			set { SetValue(CustomPlacesProperty, value); }
		}

		public object Tag
		{
			get { return GetValue(TagProperty); }
			set { SetValue(TagProperty, value); }
		}

		#region DependencyPropertyDefinitions

		/// <summary>
		/// Every registration defaults to null, whether through an empty PropertyMetadata or an
		/// explicit null, so an unset property never overrides the dialog.
		/// </summary>
		public static readonly DependencyProperty CreatePromptProperty =
			DependencyProperty.Register("CreatePrompt", typeof(bool?), typeof(SaveFileDialogAction), new PropertyMetadata());

		public static readonly DependencyProperty OverwritePromptProperty =
			DependencyProperty.Register("OverwritePrompt", typeof(bool?), typeof(SaveFileDialogAction), new PropertyMetadata());

		public static readonly DependencyProperty AddExtensionProperty =
			DependencyProperty.Register("AddExtension", typeof(bool?), typeof(SaveFileDialogAction), new PropertyMetadata());

		public static readonly DependencyProperty CheckFileExistsProperty =
			DependencyProperty.Register("CheckFileExists", typeof(bool?), typeof(SaveFileDialogAction), new PropertyMetadata(null));

		public static readonly DependencyProperty CheckPathExistsProperty =
			DependencyProperty.Register("CheckPathExists", typeof(bool?), typeof(SaveFileDialogAction), new PropertyMetadata(null));

		public static readonly DependencyProperty DefaultExtProperty =
			DependencyProperty.Register("DefaultExt", typeof(string), typeof(SaveFileDialogAction), new PropertyMetadata(null));

		public static readonly DependencyProperty DereferenceLinksProperty =
			DependencyProperty.Register("DereferenceLinks", typeof(bool?), typeof(SaveFileDialogAction), new PropertyMetadata(null));

		public static readonly DependencyProperty SafeFileNameProperty =
			DependencyProperty.Register("SafeFileName", typeof(string), typeof(SaveFileDialogAction), new PropertyMetadata(null));

		public static readonly DependencyProperty SafeFileNamesProperty =
			DependencyProperty.Register("SafeFileNames", typeof(string[]), typeof(SaveFileDialogAction), new PropertyMetadata(null));

		public static readonly DependencyProperty FileNameProperty =
			DependencyProperty.Register("FileName", typeof(string), typeof(SaveFileDialogAction), new PropertyMetadata(null));

		public static readonly DependencyProperty FileNamesProperty =
			DependencyProperty.Register("FileNames", typeof(string[]), typeof(SaveFileDialogAction), new PropertyMetadata(null));

		public static readonly DependencyProperty FilterProperty =
			DependencyProperty.Register("Filter", typeof(string), typeof(SaveFileDialogAction), new PropertyMetadata(null));

		public static readonly DependencyProperty FilterIndexProperty =
			DependencyProperty.Register("FilterIndex", typeof(int?), typeof(SaveFileDialogAction), new PropertyMetadata(null));

		public static readonly DependencyProperty InitialDirectoryProperty =
			DependencyProperty.Register("InitialDirectory", typeof(string), typeof(SaveFileDialogAction), new PropertyMetadata(null));

		public static readonly DependencyProperty RestoreDirectoryProperty =
			DependencyProperty.Register("RestoreDirectory", typeof(bool?), typeof(SaveFileDialogAction), new PropertyMetadata(null));

		public static readonly DependencyProperty TitleProperty =
			DependencyProperty.Register("Title", typeof(string), typeof(SaveFileDialogAction), new PropertyMetadata(null));

		public static readonly DependencyProperty ValidateNamesProperty =
			DependencyProperty.Register("ValidateNames", typeof(bool?), typeof(SaveFileDialogAction), new PropertyMetadata(null));

		public static readonly DependencyProperty CustomPlacesProperty =
			DependencyProperty.Register("CustomPlaces", typeof(IList<FileDialogCustomPlace>), typeof(SaveFileDialogAction), new PropertyMetadata(null));

		public static readonly DependencyProperty TagProperty =
			DependencyProperty.Register("Tag", typeof(object), typeof(SaveFileDialogAction), new PropertyMetadata(null));

		#endregion

		/// <summary>
		/// Fallback used when the request context is not a SaveFileDialogConfirmation, so the code
		/// below can read from a request without null checks. Write-backs skip it by comparing
		/// references.
		/// </summary>
		private static readonly SaveFileDialogConfirmation NullObject = new SaveFileDialogConfirmation();
		/// <summary>
		/// Runs one complete dialog cycle for a raised interaction request, and e.Callback fires
		/// only after all results have been written back.
		/// </summary>
		protected override void InvokeAction(InteractionRequestedEventArgs e)
		{
			// A context of any other type, or a null context, routes through NullObject, so only
			// the action's properties and the dialog defaults take effect.
			var request = (e.Context as SaveFileDialogConfirmation) ?? NullObject;
			var dlg = new Microsoft.Win32.SaveFileDialog();

			this.ApplyMessagePropertyValues(request, dlg);

			// Checked separately from the cast above, so that any Confirmation context gets the
			// result, not only a SaveFileDialogConfirmation.
			var confirmation = e.Context as Confirmation;
			// ShowDialog returns a nullable bool, and a null result is treated as a cancel.
			bool dialogResult = dlg.ShowDialog() ?? false;
			if (confirmation != null)
			{
				confirmation.Confirmed = dialogResult;
			}

			// Must run before the callback, so that the requester sees the chosen file name and
			// the final settings when it resumes.
			this.ApplyDialogPropertyValues(request, dlg, dialogResult);
			e.Callback();
		}

		/// <summary>
		/// Resolves each setting in priority order: request, then action, then the dialog's current
		/// value. For example, if request.Title is null and this.Title is "Save File", the dialog
		/// shows "Save File", but if request.Title is "Export", that value wins instead.
		/// </summary>
		private void ApplyMessagePropertyValues(SaveFileDialogConfirmation request, Microsoft.Win32.SaveFileDialog dlg)
		{
			dlg.CreatePrompt = request.CreatePrompt ?? this.CreatePrompt ?? dlg.CreatePrompt;
			dlg.OverwritePrompt = request.OverwritePrompt ?? this.OverwritePrompt ?? dlg.OverwritePrompt;
			dlg.AddExtension = request.AddExtension ?? this.AddExtension ?? dlg.AddExtension;
			dlg.CheckFileExists = request.CheckFileExists ?? this.CheckFileExists ?? dlg.CheckFileExists;
			dlg.CheckPathExists = request.CheckPathExists ?? this.CheckPathExists ?? dlg.CheckPathExists;
			// String settings use the same chain, so an empty string counts as a real value and
			// stops the fallback, while only null passes it on.
			dlg.DefaultExt = request.DefaultExt ?? this.DefaultExt ?? dlg.DefaultExt;
			dlg.DereferenceLinks = request.DereferenceLinks ?? this.DereferenceLinks ?? dlg.DereferenceLinks;
			// After an earlier run the action's FileName holds the previous choice, so a request
			// without a file name starts from the last saved path, or from the dialog default if
			// that run was cancelled.
			dlg.FileName = request.FileName ?? this.FileName ?? dlg.FileName;
			dlg.Filter = request.Filter ?? this.Filter ?? dlg.Filter;
			dlg.FilterIndex = request.FilterIndex ?? this.FilterIndex ?? dlg.FilterIndex;
			dlg.InitialDirectory = request.InitialDirectory ?? this.InitialDirectory ?? dlg.InitialDirectory;
			dlg.RestoreDirectory = request.RestoreDirectory ?? this.RestoreDirectory ?? dlg.RestoreDirectory;
			dlg.Title = request.Title ?? this.Title ?? dlg.Title;
			dlg.ValidateNames = request.ValidateNames ?? this.ValidateNames ?? dlg.ValidateNames;
			dlg.CustomPlaces = request.CustomPlaces ?? this.CustomPlaces ?? dlg.CustomPlaces;
			dlg.Tag = request.Tag ?? this.Tag ?? dlg.Tag;
		}

		/// <summary>
		/// Mirrors every dialog setting onto the request and onto the action, including output-only
		/// values such as SafeFileName and FileNames. Anything bound to the action's dependency
		/// properties can therefore read the outcome.
		/// </summary>
		private void ApplyDialogPropertyValues(SaveFileDialogConfirmation request, Microsoft.Win32.SaveFileDialog dlg, bool dialogResult)
		{
			if (request != NullObject) request.CreatePrompt = dlg.CreatePrompt;
			// The action is always updated, even when the context was not a
			// SaveFileDialogConfirmation, so its properties reflect the last dialog whatever kind
			// of request raised it.
			this.CreatePrompt = dlg.CreatePrompt;

			if (request != NullObject) request.OverwritePrompt = dlg.OverwritePrompt;
			this.OverwritePrompt = dlg.OverwritePrompt;

			if (request != NullObject) request.AddExtension = dlg.AddExtension;
			this.AddExtension = dlg.AddExtension;

			if (request != NullObject) request.CheckFileExists = dlg.CheckFileExists;
			this.CheckFileExists = dlg.CheckFileExists;

			if (request != NullObject) request.CheckPathExists = dlg.CheckPathExists;
			this.CheckPathExists = dlg.CheckPathExists;

			if (request != NullObject) request.DefaultExt = dlg.DefaultExt;
			this.DefaultExt = dlg.DefaultExt;

			if (request != NullObject) request.DereferenceLinks = dlg.DereferenceLinks;
			this.DereferenceLinks = dlg.DereferenceLinks;

			if (request != NullObject) request.SafeFileName = dlg.SafeFileName;
			this.SafeFileName = dlg.SafeFileName;

			if (request != NullObject) request.SafeFileNames = dlg.SafeFileNames;
			this.SafeFileNames = dlg.SafeFileNames;

			if (request != NullObject) request.FileName = dlg.FileName;
			this.FileName = dlg.FileName;

			if (request != NullObject) request.FileNames = dlg.FileNames;
			this.FileNames = dlg.FileNames;

			if (request != NullObject) request.Filter = dlg.Filter;
			this.Filter = dlg.Filter;

			if (request != NullObject) request.FilterIndex = dlg.FilterIndex;
			this.FilterIndex = dlg.FilterIndex;

			if (request != NullObject) request.InitialDirectory = dlg.InitialDirectory;
			this.InitialDirectory = dlg.InitialDirectory;

			if (request != NullObject) request.RestoreDirectory = dlg.RestoreDirectory;
			this.RestoreDirectory = dlg.RestoreDirectory;

			if (request != NullObject) request.Title = dlg.Title;
			this.Title = dlg.Title;

			if (request != NullObject) request.ValidateNames = dlg.ValidateNames;
			this.ValidateNames = dlg.ValidateNames;

			if (request != NullObject) request.CustomPlaces = dlg.CustomPlaces;
			this.CustomPlaces = dlg.CustomPlaces;

			if (request != NullObject) request.Tag = dlg.Tag;
			this.Tag = dlg.Tag;

			// A cancel clears FileName on both targets, so callers can test for null rather than
			// reading a path the user never confirmed.
			if (!dialogResult)
			{
				request.FileName = this.FileName = null;
			}
		}
	}
}
