/*
 * Builds, for any enum type, a list of EnumValue wrappers in the order Enum.GetValues returns
 * them. The open generic method is looked up once by name and cached, so code that knows the enum
 * type only at run time can close it with MakeGenericMethod.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Eldeza.Xceed.DefaultEditors
{
	public static class EnumHelper
	{
		// Cheatsheet:
		// https://stackoverflow.com/questions/232535/how-do-i-use-reflection-to-invoke-a-private-method
		public static readonly MethodInfo ToEnumValuesMethodInfo =
			typeof(EnumHelper)
			.GetMethod(nameof(ToEnumValues))
			?? throw new NullReferenceException(nameof(ToEnumValuesMethodInfo));

		public static IReadOnlyList<EnumValue<TEnum>> ToEnumValues<TEnum>()
			where TEnum : struct, Enum
		{
			return ((TEnum[])Enum.GetValues(typeof(TEnum)))
				.Select(v => new EnumValue<TEnum>(v.ToString()))
				.ToList();
		}
	}
}
