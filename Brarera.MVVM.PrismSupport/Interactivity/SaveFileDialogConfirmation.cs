/*
 * Holds a set of options named after the properties of Microsoft.Win32.SaveFileDialog, on top of a
 * Confirmation whose Confirmed flag can carry the user's answer.
 */
using System.Collections.Generic;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Win32;

namespace Brarera.MVVM.PrismSupport.Interactivity
{
	/// <summary>
	/// SaveFileDialogActionへの要求と結果。nullの設定はアクションかダイアログの既定値に任せる
	/// </summary>
	public class SaveFileDialogConfirmation : Confirmation
	{
		public bool? CreatePrompt { get; set; }

		public bool? OverwritePrompt { get; set; }

		public bool? AddExtension { get; set; }

		public bool? CheckFileExists { get; set; }

		public bool? CheckPathExists { get; set; }

		public string DefaultExt { get; set; }

		public bool? DereferenceLinks { get; set; }

		public string SafeFileName { get; set; }

		/// <summary>
		/// FileDialog exposes SafeFileName, SafeFileNames and FileNames as read-only, so these can
		/// only carry what a dialog returned, not set it.
		/// </summary>
		public string[] SafeFileNames { get; set; }

		public string FileName { get; set; }

		public string[] FileNames { get; set; }

		public string Filter { get; set; }

		/// <summary>
		/// FileDialog counts FilterIndex from 1, so with Filter "Text|*.txt|All|*.*" the value 2
		/// picks All.
		/// </summary>
		public int? FilterIndex { get; set; }

		public string InitialDirectory { get; set; }

		public bool? RestoreDirectory { get; set; }

		public bool? ValidateNames { get; set; }

		public IList<FileDialogCustomPlace> CustomPlaces { get; set; }

		public object Tag { get; set; }
	}
}
