using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Collaboration.Merge.Data.Resolutions;

/// <summary>
/// Odebrání deprecated instancí v product available ve změně modelu.
/// </summary>
/// <param name="Instances">Instance k odebrání.</param>
public sealed record RemoveDeprecatedProductAvailableInstancesResolutionData(
    ConstantSet<ProductInstanceId> Instances)
    : IMergeConflictResolutionData;
