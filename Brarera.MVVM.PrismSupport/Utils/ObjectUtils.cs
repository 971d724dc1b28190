/*
 * Reflection helpers for view model data. CopyTo copies values between same-named public
 * properties of two objects, converting where the types differ. Init fills every public property
 * marked with AutoInitAttribute with a new instance of its type.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Brarera.MVVM.PrismSupport.Utils
{
	/// <summary>
	/// オブジェクト操作ユーティリティ
	/// </summary>
	public static class ObjectUtils
	{
		/// <summary>
		/// 同じ名前の書き込み可能なプロパティに値をコピー
		/// </summary>
		/// <param name="source"></param>
		/// <param name="target"></param>
		public static void CopyTo(object source, object target)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}
			if (target == null)
			{
				throw new ArgumentNullException("target");
			}

			// Pairs properties by name across both types. The source side must be readable and the
			// target side writable; names present on only one side are skipped.
			var query =
				from sourceProperty in source.GetType().GetProperties()
				from targetProperty in target.GetType().GetProperties()
				where sourceProperty.Name == targetProperty.Name
				where sourceProperty.CanRead && targetProperty.CanWrite
				select new { sourceProperty, targetProperty };

			foreach (var e in query)
			{
				var sourceValue = e.sourceProperty.GetValue(source, null);
				object setValue = null;

				// A null source becomes null for reference targets and the type's default for
				// value targets, for example 0 for an int.
				if (sourceValue == null)
				{
					if (e.targetProperty.PropertyType.IsValueType)
					{
						setValue = Activator.CreateInstance(e.targetProperty.PropertyType);
					}
				}
				else if (e.sourceProperty.PropertyType == e.targetProperty.PropertyType)
				{
					setValue = sourceValue;
				}
				else
				{
					// Differing types go through Convert.ChangeType, e.g. string "12" to int 12; a
					// nullable target converts to its underlying type. It throws when no conversion
					// exists.
					setValue = Convert.ChangeType(sourceValue, Nullable.GetUnderlyingType(e.targetProperty.PropertyType) ?? e.targetProperty.PropertyType, null);
				}

				e.targetProperty.SetValue(target, setValue, null);
			}
		}

		/// <summary>
		/// AutoInitAttributeで指定されたプロパティを初期化する
		/// </summary>
		/// <param name="obj"></param>
		public static void Init(object obj)
		{
			if (obj == null)
			{
				throw new ArgumentNullException("obj");
			}

			var query =
					from p in obj.GetType().GetProperties()
					where p.GetCustomAttributes(typeof(AutoInitAttribute), true).Any()
					select p;

			foreach (var item in query)
			{
				// Activator.CreateInstance needs a parameterless constructor, so a marked property
				// whose type lacks one makes Init throw. Any existing value is overwritten.
				item.SetValue(obj, Activator.CreateInstance(item.PropertyType), null);
			}
		}
	}
}
