using System;

namespace Brarera.MVVM.PrismSupport.Utils
{
	/// <summary>
	/// 自動で初期化するプロパティを指定する
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class AutoInitAttribute : Attribute
	{
	}
}
