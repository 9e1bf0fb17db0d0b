/*
 * Converts a NullableWrapperOfStruct of a value type into a DTO holding a Nullable of the
 * converted struct, and back again. Absence is carried as a null Nullable in both directions. The
 * element converter is called only with an unwrapped, present value, so it never has to deal with
 * null.
 */
using System;
using Eldeza.CommonValueObjects;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

#pragma warning disable 1591

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

[Serializable]
public sealed class DtoNullableWrapperOfStruct<TDtoElement>
	where TDtoElement : struct
{
	public DtoNullableWrapperOfStruct()
	{
	}

	/// <summary>
	/// Copies the wrapper's nullable value directly, so an absent value becomes a null DtoElement.
	/// </summary>
	public DtoNullableWrapperOfStruct(NullableWrapperOfStruct<TDtoElement> nullableElement)
	{
		DtoElement = nullableElement.Value;
	}

	/// <summary>
	/// Nullable of the DTO struct. Null marks absence, which keeps it apart from a present default
	/// value such as 0.
	/// </summary>
	public TDtoElement? DtoElement { get; set; }
}

/// <inheritdoc />
[IsImplementationOf(typeof(IDtoConverter<,>))]
public sealed class DtoNullableWrapperOfStructConverter<TElement, TDtoElement> : DtoConverter<NullableWrapperOfStruct<TElement>, DtoNullableWrapperOfStruct<TDtoElement>>
	where TElement : struct
	where TDtoElement : struct
{
	private readonly IDtoConverter<TElement, TDtoElement> _dtoConverter;

	public DtoNullableWrapperOfStructConverter(IDtoConverter<TElement, TDtoElement> dtoConverter)
	{
		ThrowIf.Argument.IsNull(dtoConverter);
		_dtoConverter = dtoConverter;
	}

	/// <inheritdoc />
	public override DtoNullableWrapperOfStruct<TDtoElement> ToDto(NullableWrapperOfStruct<TElement> nullableWrapper)
	{
		TElement? element = nullableWrapper.Value;

		// element.Value unwraps the Nullable so the inner converter works on the plain struct. Its
		// result is lifted back to Nullable for the wrapper. Example: null stays null, while a
		// present value is converted and stored.
		return new DtoNullableWrapperOfStruct<TDtoElement>(new NullableWrapperOfStruct<TDtoElement>(element == null ? null : _dtoConverter.ToDto(element.Value)));
	}

	/// <inheritdoc />
	public override NullableWrapperOfStruct<TElement> FromDto(DtoNullableWrapperOfStruct<TDtoElement> dtoNullableWrapper)
	{
		ThrowIf.Argument.IsNull(dtoNullableWrapper);

		TDtoElement? element = dtoNullableWrapper.DtoElement;

		// A DtoElement of null becomes a wrapper with Value null. A present value is unwrapped,
		// converted, and wrapped again.
		return new NullableWrapperOfStruct<TElement>(element == null ? null : _dtoConverter.FromDto(element.Value));
	}
}
