using Eldeza.Localization;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

/// <summary>
/// Converts a list of enum values for one enum type, with each value shown as localized text.
/// </summary>
internal sealed class EnumCollectionToStringConverter<TEnum> : IToStringConverter
    where TEnum : struct, Enum
{
    private readonly ConcurrentLocalizedEnumConverter<TEnum> _localizedEnumConverter = new();
    private readonly ConstantList<TEnum> _enumValues;

    public EnumCollectionToStringConverter()
    {
        // All values of the enum are read once, in declaration order, and reused on each call.
        _enumValues = typeof(TEnum).GetEnumValues().Cast<TEnum>().ToConstantList();
    }

    public Type Type => typeof(IReadOnlyList<TEnum>);

    public string Convert(object enumCollection)
    {
        Guard.ThrowIf.Argument.IsNull(enumCollection);
        // The text lists the enum values that are in the given collection.
        return string.Join(", ", GetCollectionInEnumOrder((IReadOnlyList<TEnum>)enumCollection)
            .Select(e => _localizedEnumConverter.Convert(e)));
    }

    /// <summary>
    /// Yields, in declaration order, every enum value the collection holds; an empty collection
    /// gives an empty result.
    /// </summary>
    private IEnumerable<TEnum> GetCollectionInEnumOrder(IReadOnlyList<TEnum> collection)
    {
        foreach (var enumValue in _enumValues)
        {
            if (collection.Contains(enumValue))
            {
                yield return enumValue;
            }
        }
    }
}
