using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <summary>
/// Представляет конвертер, умеющий конвертировать множество в его доменном представлении в дто-список и обратно.
/// </summary>
/// <typeparam name="TElement">Тип объектов в множестве.</typeparam>
/// <typeparam name="TDtoElement">Тип объектов в дто-списке.</typeparam>
public sealed class DtoSetConverter<TElement, TDtoElement> : DtoConverter<IReadOnlySet<TElement>, DtoSet<TDtoElement>>
{
    private readonly IDtoConverter<TElement, TDtoElement> _dtoConverter;

    /// <summary>
    /// Создает новый конвертер.
    /// </summary>
    /// <param name="dtoConverter">Конвертер, умеющий преобразовывать объекты.</param>
    public DtoSetConverter(IDtoConverter<TElement, TDtoElement> dtoConverter)
    {
        Guard.ThrowIf.Argument.IsNull(dtoConverter, nameof(dtoConverter));
        _dtoConverter = dtoConverter;
    }

    /// <summary>
    /// Преобразует доменное представление в дто-представление.
    /// </summary>
    /// <param name="sourceSet">Конвертируемое множество.</param>
    /// <returns>Дто-представление конвертируемого множества.</returns>
    public override DtoSet<TDtoElement> ToDto(IReadOnlySet<TElement> sourceSet)
    {
        Guard.ThrowIf.Argument.IsNull(sourceSet, nameof(sourceSet));
        return new(sourceSet.Select(_dtoConverter.ToDto));
    }

    /// <summary>
    /// Создает множество по дто-представлению.
    /// </summary>
    /// <param name="dtoSet">Дто-представление конвертируемого множества.</param>
    /// <returns>Доменное множество.</returns>
    public override IReadOnlySet<TElement> FromDto(DtoSet<TDtoElement> dtoSet)
    {
        Guard.ThrowIf.Argument.IsNull(dtoSet, nameof(dtoSet));

        // A deserialized DtoSet can have a null element collection. This is reported as an
        // uninitialized DTO rather than as a NullReferenceException.
        if (dtoSet.DtoElements == null)
        {
            throw new DtoWasNotInitException(dtoSet.ToString() ?? string.Empty);
        }

        // The capacity is preset from the DTO count, so the set does not rehash while it is being
        // filled.
        var result = new HashSet<TElement>(dtoSet.DtoElements.Count);

        foreach (var element in dtoSet.DtoElements)
        {
            // Add ignores duplicates. Distinct DTO entries that convert to equal elements collapse
            // into one, so the result can be smaller than the DTO list.
            result.Add(_dtoConverter.FromDto(element));
        }

        return result;
    }
}
