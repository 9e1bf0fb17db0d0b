using Eldeza.CommonValueObjects;
using Eldeza.ConnectionTree;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Ventilation.Reactors;

/// <summary>
/// Calculates the colour of every element of the ventilation trees from its speed.
/// </summary>
internal interface IColorByVelocityCalculator
{
    /// <summary>
    /// Calculates the colours of the elements under <paramref name="roots"/> from their <paramref name="velocities"/>.
    /// </summary>
    ConstantDictionary<ProductInstanceId, Color> Calculate(ReadOnlyList<IConnectionTreeItem> roots, ReadOnlyDictionary<ProductInstanceId, Speed> velocities);
}
