using System;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.TypesConverters.Serialization;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Определение типа значения
/// </summary>
public interface ITypeDefinition
{
    /// <summary>
    /// Runtime type of the values this definition describes.
    /// </summary>
    Type ValueType { get; }

    /// <summary>
    /// Локализованное название типа
    /// </summary>
    string LocalizedName { get; }

    /// <summary>
    /// Конвертер объектов типа для Dto слоя
    /// </summary>
    IDtoConverter DtoConverter { get; }

    /// <summary>
    /// Идентификатор типа
    /// </summary>
    TypeDefinitionId TypeDefinitionId { get; }

    /// <summary>
    /// Можно ли использовать объекты этого типа в утилитах использования пользовательских опций:
    /// "Изменение свойств изделий" и "Фильтр параметров".
    /// </summary>
    bool CanUseInCustomFamilies { get; }

    /// <summary>
    /// Создать поле для хранения значения данного типа данных
    /// </summary>
    /// <returns> Поле для хранения типизированного значения </returns>
    IDataField CreateField();
}
