using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ModelsRepository.DataCache.ParametricModeling;

/// <summary>
///     Данные параметрической графики
/// </summary>
public interface IParametricGraphicData
    : IDrawableFamilyData<IParametricGraphic>
{
    /// <summary>
    ///     Дата-объект параметрической семейства графического объекта. 
    /// </summary>
    IDataCacheEntry<IParametricGraphic> ParametricGraphic { get; }

    /// <summary>
    ///     Все значения переменных. 
    /// </summary>
    IReadOnlyDictionary<string, string> Variables { get; }
}
