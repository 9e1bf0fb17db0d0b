/*
 * Turns each member of an enum type into a display string, taken from the member's
 * CustomEnumValueAttribute when it has one and from its name otherwise. The strings come back
 * either as a list or as a map from enum value to CustomEnumValue. Both public methods pass a
 * callback to one private walk over Enum.GetValues, so they produce the same strings in the same
 * order.
 */
using System.Linq;
using System.Reflection;

using Eldeza.CommonValueObjects;

namespace Eldeza.Api.Model.Cds;

internal static class EnumHelper
{
    public static IReadOnlyList<string> GetEnumValues<T>() where T : Enum
    {
        var result = new List<string>();

        GetEnumValues<T>((_, stringValue) =>
        {
            result.Add(stringValue);
        });

        return result;
    }

    public static IReadOnlyDictionary<T, CustomEnumValue> GetEnumValuesDictionary<T>() where T : Enum
    {
        var result = new Dictionary<T, CustomEnumValue>();

        GetEnumValues<T>((value, stringValue) =>
        {
            result.Add(value, new CustomEnumValue(stringValue));
        });

        return result;
    }

    private static void GetEnumValues<T>(Action<T, string> action) where T : Enum
    {
        foreach (var value in Enum.GetValues(typeof(T)).Cast<T>())
        {
            var memberInfo = (typeof(T)).GetMember(value.ToString()).FirstOrDefault();
            if (memberInfo != null)
            {
                var stringValue = GetCustomEnumValue(memberInfo, value);

                action(value, stringValue);
            }
        }
    }

    private static string GetCustomEnumValue<T>(MemberInfo memberInfo, T value) where T : Enum
    {
        // Only an attribute declared on the member itself is read (inherit is false). For example,
        // a member Foo without the attribute yields "Foo".
        if (memberInfo.GetCustomAttributes(typeof(CustomEnumValueAttribute), false).FirstOrDefault() is
            CustomEnumValueAttribute attribute)
        {
            return attribute.Value;
        }

        return value.ToString();
    }
}
