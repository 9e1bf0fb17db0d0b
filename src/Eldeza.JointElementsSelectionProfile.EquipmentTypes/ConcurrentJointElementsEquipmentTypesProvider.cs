using System.Collections.Generic;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.JointElementsSelectionProfile.EquipmentTypes;

/// <summary>
/// Gives a profile type's equipment types from the project's registered equipment types sources, one
/// source per profile type.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentJointElementsEquipmentTypesProvider : IConcurrentJointElementsEquipmentTypesProvider
{
    private readonly Dictionary<JointElementsProfileType, ConstantList<SelectionProfileJointElementType>> _equipmentTypes;

    /// <summary>
    /// Initializes a new instance of the <see cref="ConcurrentJointElementsEquipmentTypesProvider"/> class.
    /// </summary>
    /// <param name="sources">The project's equipment types sources.</param>
    public ConcurrentJointElementsEquipmentTypesProvider(IEnumerable<IJointElementsEquipmentTypesSource> sources)
    {
        Guard.ThrowIf.Argument.IsNull(sources, nameof(sources));

        // Read once: the sources depend only on the project's facade schema.
        _equipmentTypes = sources.ToDictionary(source => source.ProfileType, source => source.OrderedEquipmentTypes);
    }

    /// <inheritdoc />
    public bool TryGetEquipmentTypes(JointElementsProfileType profileType, out ConstantList<SelectionProfileJointElementType> equipmentTypes)
    {
        return _equipmentTypes.TryGetValue(profileType, out equipmentTypes!);
    }
}
