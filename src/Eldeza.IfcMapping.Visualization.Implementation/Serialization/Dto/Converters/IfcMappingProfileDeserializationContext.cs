/*
 * Holds, as a serialization context, the two inputs that rebuilding a tree item from a DTO needs:
 * the family facades data and the parent tree item.
 */
using Eldeza.Clipboard;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.IfcMapping.Visualization.TreeItems;

namespace Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters
{
    internal sealed class IfcMappingProfileDeserializationContext : ISerializationContext
    #region Constructors

    {
        public IfcMappingProfileDeserializationContext(IActualFamilyFacadesData familyFacadesData, IIfcMappingProfileTreeItem parent)
        {
            // Both values are checked here and set only once, because the properties have getters
            // only.
            Guard.ThrowIf.Argument.IsNull(familyFacadesData);
            Guard.ThrowIf.Argument.IsNull(parent);

            FamilyFacadesData = familyFacadesData;
            Parent = parent;
        }

        #endregion
        #region Implementation of ISerializationContext

        public IActualFamilyFacadesData FamilyFacadesData { get; }

        public IIfcMappingProfileTreeItem Parent { get; }

        #endregion
    }
}
