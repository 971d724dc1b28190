namespace Brarera.MVVM.PrismSupport.ViewModels
{
	/// <summary>
	/// バリデーションエラーをバインドするためのViewModel
	/// </summary>
	public class ValidationErrorViewModel
	{
		/// <summary>
		/// プロパティ名
		/// </summary>
		private string propertyName;

		/// <summary>
		/// エラーメッセージ
		/// </summary>
		private string errorMessage;

		#region properties

		/// <summary>
		/// プロパティ名
		/// </summary>
		public string PropertyName
		{
			get { return this.propertyName; }
		}

		/// <summary>
		/// エラーメッセージ
		/// </summary>
		public string ErrorMessage
		{
			get { return this.errorMessage; }
		}

		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="propertyName">プロパティ名</param>
		/// <param name="errorMessage">エラーメッセージ</param>
		public ValidationErrorViewModel(string propertyName, string errorMessage)
		{
			// Blank and whitespace-only strings are rejected as well as null, and are still
			// reported as ArgumentNullException.
			if (string.IsNullOrWhiteSpace(propertyName))
			{
				throw new System.ArgumentNullException("propertyName");
			}
			if (string.IsNullOrWhiteSpace(errorMessage))
			{
				throw new System.ArgumentNullException("errorMessage");
			}

			// Both values are fixed here and have no setters, so an instance never changes.
			this.propertyName = propertyName;
			this.errorMessage = errorMessage;
		}

		/// <summary>
		/// StringConverter用
		/// </summary>
		/// <returns>エラーメッセージ</returns>
		public override string ToString()
		{
			// Never null or blank, since the constructor rejects those.
			return this.ErrorMessage;
		}
	}
}
