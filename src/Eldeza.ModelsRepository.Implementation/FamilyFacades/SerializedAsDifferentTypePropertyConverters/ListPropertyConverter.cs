using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades.SerializedAsDifferentTypePropertyConverters;

/// <summary>
/// Property converter for reading only lists.
/// </summary>
/// <typeparam name="TSerializedElement">Type of the element in the serialized format.</typeparam>
/// <typeparam name="TElement">Type of the element in the runtime format.</typeparam>
internal sealed class ListPropertyConverter<TSerializedElement, TElement> :
    SerializedAsDifferentTypeFamilyFacadePropertyConverter<IReadOnlyList<TSerializedElement>, IReadOnlyList<TElement>>
{
    private readonly BidirectionalSingleValueConverter<TSerializedElement, TElement> _elementConverter;

    /// <summary>
    /// Initializes instance of <see cref="ListPropertyConverter{TSerializedElement,TElement}" />.
    /// </summary>
    /// <param name="elementConverter">Converter of the list element.</param>
    public ListPropertyConverter(ISerializedAsDifferentTypeFamilyFacadePropertyConverter<TSerializedElement, TElement> elementConverter)
    {
        // The element converter must be non-null before its methods are bound below.
        Guard.ThrowIf.Argument.IsNull(elementConverter);

        // This delegate pair is bound once and shared by every list wrapper this converter
        // creates.
        _elementConverter = new BidirectionalSingleValueConverter<TSerializedElement, TElement>(elementConverter.FromSerializedValue,
            elementConverter.ToSerializedValue);
    }

    /// <inheritdoc />
    public override IReadOnlyList<TElement> FromSerializedValue(IReadOnlyList<TSerializedElement> listValue)
    {
        Guard.ThrowIf.Argument.IsNull(listValue);

        // The stored list is passed in as is, and the wrapper receives it together with the
        // forward element converter.
        return new ReadOnlyListConvertingWrapper<TSerializedElement, TElement>(_elementConverter, listValue);
    }

    /// <inheritdoc />
    public override IReadOnlyList<TSerializedElement> ToSerializedValue(IReadOnlyList<TElement> listValue)
    {
        Guard.ThrowIf.Argument.IsNull(listValue);

        // The reversed converter makes the runtime list the source side, so its elements pass
        // through ToSerializedValue.
        return new ReadOnlyListConvertingWrapper<TElement, TSerializedElement>(_elementConverter.ReverseConverter, listValue);
    }
}
