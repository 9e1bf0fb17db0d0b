/*
 * Serializes a read-only list by converting each element with an injected element converter into a
 * DtoList, and rebuilds it the other way. Element order is kept in both directions. Each direction
 * copies into a new List, so the result never shares storage with the input list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

#pragma warning disable 1591

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

[Serializable]
public sealed class DtoList<TDtoElement>
{
	/// <summary>
	/// Mutable so a serializer can fill it. The initializer means a DTO made with the parameterless
	/// constructor holds an empty list rather than null.
	/// </summary>
	public List<TDtoElement> DtoElements { get; set; } = new List<TDtoElement>();

	public DtoList()
	{
	}

	public DtoList(IEnumerable<TDtoElement> dtoElements)
	{
		ThrowIf.Argument.IsNull(dtoElements);
		// ToList runs the lazy Select passed in by ToDto right away. All element conversions
		// therefore happen here, and a failing element converter surfaces during construction.
		DtoElements = dtoElements.ToList();
	}
}

/// <inheritdoc />
[IsImplementationOf(typeof(IDtoConverter<,>))]
public sealed class DtoListConverter<TElement, TDtoElement> : DtoConverter<IReadOnlyList<TElement>, DtoList<TDtoElement>>
{
	private readonly IDtoConverter<TElement, TDtoElement> _dtoConverter;

	public DtoListConverter(IDtoConverter<TElement, TDtoElement> dtoConverter)
	{
		ThrowIf.Argument.IsNull(dtoConverter);
		_dtoConverter = dtoConverter;
	}

	/// <inheritdoc />
	public override DtoList<TDtoElement> ToDto(IReadOnlyList<TElement> sourceList)
	{
		ThrowIf.Argument.IsNull(sourceList);

		return new DtoList<TDtoElement>(sourceList.Select(_dtoConverter.ToDto));
	}

	/// <inheritdoc />
	public override IReadOnlyList<TElement> FromDto(DtoList<TDtoElement> dtoList)
	{
		ThrowIf.Argument.IsNull(dtoList);

		// The property is settable, so it can still be null despite its initializer. That case is
		// reported instead of being iterated.
		if (dtoList.DtoElements == null)
			throw new DtoWasNotInitException(dtoList.ToString() ?? string.Empty);

		// Capacity is the element count, so the list never regrows while it is filled. For
		// example, 3 DTO elements give a list of capacity 3 holding 3 converted elements.
		var list = new List<TElement>(dtoList.DtoElements.Count);

		foreach (TDtoElement dtoElement in dtoList.DtoElements)
		{
			list.Add(_dtoConverter.FromDto(dtoElement));
		}

		return list;
	}
}
