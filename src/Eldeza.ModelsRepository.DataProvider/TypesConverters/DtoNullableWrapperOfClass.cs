/*
 * Converts a NullableWrapperOfClass of a reference type into a DTO that holds the converted
 * element or null, and back again. Null passes through untouched in both directions. The element
 * converter only ever receives non-null values, so it needs no null handling of its own.
 */
using System;
using Eldeza.CommonValueObjects;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

#pragma warning disable 1591

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

[Serializable]
public sealed class DtoNullableWrapperOfClass<TDtoElement>
	where TDtoElement : class
{
	public DtoNullableWrapperOfClass()
	{
	}

	/// <summary>
	/// Copies the wrapped value as it is. ToDto creates a temporary wrapper of the DTO element type
	/// just to call this constructor.
	/// </summary>
	public DtoNullableWrapperOfClass(NullableWrapperOfClass<TDtoElement> nullableElement)
	{
		DtoElement = nullableElement.Value;
	}

	/// <summary>
	/// Null means the wrapped value was absent. FromDto maps it back to a wrapper whose Value is
	/// null.
	/// </summary>
	public TDtoElement? DtoElement { get; set; }
}

/// <inheritdoc />
[IsImplementationOf(typeof(IDtoConverter<,>))]
public sealed class DtoNullableWrapperOfClassConverter<TElement, TDtoElement> : DtoConverter<NullableWrapperOfClass<TElement>, DtoNullableWrapperOfClass<TDtoElement>>
	where TElement : class
	where TDtoElement : class
{
	private readonly IDtoConverter<TElement, TDtoElement> _dtoConverter;

	public DtoNullableWrapperOfClassConverter(IDtoConverter<TElement, TDtoElement> dtoConverter)
	{
		ThrowIf.Argument.IsNull(dtoConverter);
		_dtoConverter = dtoConverter;
	}

	/// <inheritdoc />
	public override DtoNullableWrapperOfClass<TDtoElement> ToDto(NullableWrapperOfClass<TElement> nullableWrapper)
	{
		TElement? element = nullableWrapper.Value;

		// Example: a wrapper with Value null gives a DTO with DtoElement null. A non-null value is
		// converted first and the converter's result is stored.
		return new DtoNullableWrapperOfClass<TDtoElement>(new NullableWrapperOfClass<TDtoElement>(element == null ? default : _dtoConverter.ToDto(element)));
	}

	/// <inheritdoc />
	public override NullableWrapperOfClass<TElement> FromDto(DtoNullableWrapperOfClass<TDtoElement> dtoNullableWrapper)
	{
		ThrowIf.Argument.IsNull(dtoNullableWrapper);

		TDtoElement? element = dtoNullableWrapper.DtoElement;

		// The element converter runs only for a non-null DtoElement. A null stays null in the
		// rebuilt wrapper.
		return new NullableWrapperOfClass<TElement>(element == null ? default : _dtoConverter.FromDto(element));
	}
}
