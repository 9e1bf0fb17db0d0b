using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;

namespace Eldeza.Ventilation.Reactors;

/// <summary>
/// Sums the pressure losses calculated for one system tree into each element's result.
/// </summary>
internal interface ICalculatedPressureLossResultsSummarizer
{
    /// <summary>
    /// Sums <paramref name="pressureLossCalculatedData"/> into each element's pressure loss and total pressure loss.
    /// </summary>
    ReadOnlyDictionary<ProductInstanceId, PressureLossCalculationResult> Summarize(PressureLossCalculatedData pressureLossCalculatedData);
}
