/*
 * Converts a boxed enum value of type T to localized text through its own
 * ConcurrentLocalizedEnumConverter; Type reports T, the key the provider stores it under.
 */
using Eldeza.Localization;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

internal sealed class EnumToStringConverter<T> : IToStringConverter
    where T : struct, Enum
{
    private readonly ConcurrentLocalizedEnumConverter<T> _localizedEnumConverter = new();

    public Type Type => typeof(T);

    public string Convert(object @enum)
    {
        return _localizedEnumConverter.Convert((T)@enum);
    }
}
