/*
 * Links a property of the element the action is attached to with the bindable Value, in both
 * directions, through reflection. PropertyName is resolved to a PropertyInfo on attach and
 * whenever the name changes. When the trigger fires, Invoke reads the target property into Value.
 * When Value is changed from outside, as by a binding, ValueChanged writes it to the target. The
 * isSetting flag keeps the write done by Invoke from being pushed straight back into the same
 * property.
 */
using System;
using System.Windows.Interactivity;
using System.Windows;
using System.Windows.Markup;
using System.Reflection;

namespace Brarera.MVVM.PrismSupport.Interactivity
{
	/// <summary>
	/// DependencyPropertyへの参照をProxyしてViewModelにバインドするために使用。
	/// トリガーが発火するとターゲットプロパティの値をValueに反映する。
	/// </summary>
	[ContentProperty("Value")]
	public class DependencyPropertyProxyAction : TriggerAction<DependencyObject>
	{
		#region Value

		public static DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(object), typeof(DependencyPropertyProxyAction),
	new PropertyMetadata((sender, e) => ((DependencyPropertyProxyAction)sender).ValueChanged(e)));

		public object Value
		{
			set { SetValue(ValueProperty, value); }
			get { return GetValue(ValueProperty); }
		}
		/// <summary>
		/// Value の値が外部から変更されたときに実行されます
		/// </summary>
		/// <param name="e"></param>
		private void ValueChanged(DependencyPropertyChangedEventArgs e)
		{
			// A Value set before the action is attached is not pushed to the target, since there
			// is nothing to write to yet.
			if (AssociatedObject == null)
			{
				return;
			}

			if (isSetting)
			{
				return;
			}

			SetTargetValue(e.NewValue);
		}

		#endregion

		#region PropertyName

		public static DependencyProperty PropertyNameProperty = DependencyProperty.Register("PropertyName", typeof(string), typeof(DependencyPropertyProxyAction),
	new PropertyMetadata((sender, e) => ((DependencyPropertyProxyAction)sender).UpdatePropertyInfo()));


		public string PropertyName
		{
			set { SetValue(PropertyNameProperty, value); }
			get { return (string)GetValue(PropertyNameProperty); }
		}

		#endregion

		private bool isSetting = false;
		private PropertyInfo propertyInfo;

		protected override void OnAttached()
		{
			base.OnAttached();
			UpdatePropertyInfo();
		}

		/// <summary>
		/// PropertyInfoを更新します。
		/// </summary>
		private void UpdatePropertyInfo()
		{
			if (AssociatedObject == null)
			{
				return;
			}
			if (string.IsNullOrEmpty(PropertyName))
			{
				return;
			}
			// Looks up a public property by name on the runtime type. An unknown name gives null,
			// which makes later reads and writes throw InvalidOperationException.
			propertyInfo = AssociatedObject.GetType().GetProperty(PropertyName);
		}

		/// <summary>
		/// トリガーが発火した時の処理
		/// </summary>
		/// <param name="parameter"></param>
		protected override void Invoke(object parameter)
		{
			if (AssociatedObject == null)
			{
				return;
			}

			// Set around the assignment so the ValueChanged callback it triggers returns early;
			// finally clears it even if reading the property throws.
			isSetting = true;
			try
			{
				this.Value = this.GetTargetValue();
			}
			finally
			{
				isSetting = false;
			}
		}

		/// <summary>
		/// ターゲットプロパティに値を設定
		/// </summary>
		/// <param name="value"></param>
		private void SetTargetValue(object value)
		{
			if (propertyInfo == null)
			{
				throw new InvalidOperationException("PropertyNameを指定してください");
			}
			if (!propertyInfo.CanWrite)
			{
				throw new InvalidOperationException(PropertyName + "は書き込みできません");
			}
			propertyInfo.SetValue(AssociatedObject, value, null);
		}

		/// <summary>
		/// ターゲットプロパティから値を取得
		/// </summary>
		/// <returns></returns>
		protected object GetTargetValue()
		{
			if (propertyInfo == null)
			{
				throw new InvalidOperationException("PropertyNameを指定してください");
			}
			if (!propertyInfo.CanRead)
			{
				throw new InvalidOperationException(PropertyName + "は読み込めません");
			}
			return propertyInfo.GetValue(AssociatedObject, null);
		}
	}
}
