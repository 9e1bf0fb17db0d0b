using System.Collections.Concurrent;
using System.Globalization;
using System.Reflection;
using System.Resources;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using JetBrains.Annotations;

namespace Eldeza.Localization;

/// <summary>
/// Gives the localized name of an enumeration value: the resource named by the member's
/// <see cref="LocalizeEnumMemberAttribute" />, read from the resource class named by the
/// enumeration's <see cref="LocalizeEnumAttribute" />. Values without localization give their
/// member name. Safe to use from several threads; names are cached per UI culture.
/// </summary>
[PublicAPI]
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
public sealed class ConcurrentLocalizedEnumConverter<TEnum> : IConcurrentLocalizeConverter<TEnum>, IConcurrentLocalizedConverter
    where TEnum : struct, Enum
{
    private static readonly ResourceManager? Resources = GetResourceManager();

    private readonly ConcurrentDictionary<(string Culture, TEnum Value), string> _names = new();

    public string Convert(TEnum value)
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        return _names.GetOrAdd((culture.Name, value), key => Localize(key.Value, culture));
    }

    string IConcurrentLocalizedConverter.Convert(Enum value) => Convert((TEnum)value);

    Enum? IConcurrentLocalizedConverter.ConvertBack(string name)
    {
        Guard.ThrowIf.Argument.IsNull(name);

        foreach (TEnum value in Enum.GetValues<TEnum>())
        {
            if (Convert(value) == name)
            {
                return value;
            }
        }

        return null;
    }

    private static string Localize(TEnum value, CultureInfo culture)
    {
        string memberName = value.ToString();
        FieldInfo? field = typeof(TEnum).GetField(memberName, BindingFlags.Public | BindingFlags.Static);
        LocalizeEnumMemberAttribute? member = field?.GetCustomAttribute<LocalizeEnumMemberAttribute>();
        if (member is null || Resources is null || member.Mode is LocalizeMode.None or LocalizeMode.NoLocalization)
        {
            return memberName;
        }

        return Resources.GetString(member.LocalizeName, culture) ?? memberName;
    }

    /// <summary>
    /// The resource class of a .resx designer file keeps its manager in a static ResourceManager
    /// property.
    /// </summary>
    private static ResourceManager? GetResourceManager()
    {
        Type? resourceType = typeof(TEnum).GetCustomAttribute<LocalizeEnumAttribute>()?.ResourceManagerType;
        PropertyInfo? property = resourceType?.GetProperty("ResourceManager",
            BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
        return property?.GetValue(null) as ResourceManager;
    }
}
