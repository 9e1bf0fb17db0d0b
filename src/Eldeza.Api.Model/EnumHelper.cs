/*
 * Reads the declared members of an enum type and yields each distinct value with its serialization
 * code. The code is the CustomEnumValueAttribute value when the member carries one, and otherwise
 * the member name. One private walker feeds both public methods, which differ only in what they
 * collect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Eldeza.CommonValueObjects;

namespace Eldeza.Api.Model
{
    internal static class EnumHelper
    {
	    public static IReadOnlyList<string> GetEnumValues<T>()
		    where T: Enum
	    {
		    var list = new List<string>();
		    GetEnumValues<T>((_, stringValue) => list.Add(stringValue));
		    return list;
	    }

	    public static IReadOnlyDictionary<T, CustomEnumValue> GetEnumValuesDictionary<T>()
		    where T: Enum
	    {
		    var dictionary = new Dictionary<T, CustomEnumValue>();
		    GetEnumValues<T>((value, stringValue) => dictionary.Add(value, new CustomEnumValue(stringValue)));
		    return dictionary;
	    }

		private static void GetEnumValues<T>(Action<T, string> action)
	        where T : Enum
	    {
	        // Enum.GetValues lists one entry per declared name, so aliases repeat a value.
	        // Distinct keeps each value once for Dictionary.Add in GetEnumValuesDictionary.
	        foreach (T value in Enum.GetValues(typeof(T)).Cast<T>().Distinct())
	        {
	            // The member is looked up by the name ToString gives, so for a value declared
	            // under several names only that one member's attribute is read.
	            MemberInfo memberInfo = typeof(T).GetMember(value.ToString()).FirstOrDefault();
	            if (memberInfo != null)
	            {
		            string stringValue = GetCustomEnumValue(memberInfo, value);
		            action.Invoke(value, stringValue);
	            }
	        }
        }

	    private static string GetCustomEnumValue<T>(MemberInfo memberInfo, T value)
		    where T : Enum
	    {
		    var enumValueAttribute = memberInfo.GetCustomAttributes(typeof(CustomEnumValueAttribute), false).FirstOrDefault() as CustomEnumValueAttribute;
		    // For example, a member Foo marked [CustomEnumValue("f")] yields "f", while an
		    // unmarked member Bar yields "Bar".
		    return enumValueAttribute != null ? enumValueAttribute.Value : value.ToString();
	    }
	}
}
