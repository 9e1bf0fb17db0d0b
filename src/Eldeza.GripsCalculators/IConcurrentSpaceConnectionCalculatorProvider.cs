using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.GripsCalculators;

/// <summary>
/// Gives the grip calculator of a space connection point by its profile.
/// </summary>
public interface IConcurrentSpaceConnectionCalculatorProvider
{
    /// <summary>
    /// The calculator of connection points of <paramref name="profile"/>.
    /// </summary>
    ISpaceConnectionCalculator Provide(PipeProfileType profile);
}
