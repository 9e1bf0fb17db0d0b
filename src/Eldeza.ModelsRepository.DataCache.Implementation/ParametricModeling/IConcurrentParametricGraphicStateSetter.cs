/*
 * Declares scheduling of a parametric graphic state update for a product instance from raw bytes
 * and string variables.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ParametricModeling;

internal interface IConcurrentParametricGraphicStateSetter
{
    void ScheduleParametricGraphicStateUpdate(
        ProductInstanceId productInstanceId, 
        byte[] data, 
        IReadOnlyDictionary<string, string> variables);
}
