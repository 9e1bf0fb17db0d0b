using System;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Registry of value type definitions; lookups go either by stored identifier or by the runtime
/// type whose values get converted.
/// </summary>
public interface IConcurrentTypeDefinitionSchema
{
    /// <summary>
    /// Коллекция определений типов данных
    /// </summary>
    ConstantList<ITypeDefinition> TypeDefinitions { get; }

    /// <summary>
    /// Возвращает определение типа данных по известному типу данных
    /// </summary>
    /// <param name="typeDefinitionId"> Идентификатор определения типа данных </param>
    /// <returns> Определение типа данных </returns>
    ITypeDefinition GetTypeDefinition(TypeDefinitionId typeDefinitionId);

    /// <summary>
    /// Возвращает определение типа данных по типу
    /// </summary>
    /// <param name="type"> Тип той сущности, значения которой будут конвертироваться </param>
    /// <returns> Определение типа данных </returns>
    ITypeDefinition GetTypeDefinition(Type type);

    /// <summary>
    /// Пытается найти определение типа данных по типу. 
    /// </summary>
    /// <param name="type"> Тип той сущности, значения которой будут конвертироваться. </param>
    /// <param name="typeDefinition"> Найденное определение </param>
    /// <returns> 
    /// Возвращает true, если определение типа данных найдено, иначе false 
    /// </returns>
    bool TryGetTypeDefinition(Type type, [MaybeNullWhen(false)] out ITypeDefinition typeDefinition);
}
