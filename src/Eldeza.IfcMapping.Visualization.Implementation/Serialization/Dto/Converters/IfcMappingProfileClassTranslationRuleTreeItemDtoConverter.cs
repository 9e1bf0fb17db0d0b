/*
 * Converts class translation rule tree items to and from their DTO form. Each call checks its
 * arguments, then hands the work to the shared profile DTO converter, which comes in through the
 * constructor and is reached through the base class's DtoConverter. Rebuilding an item needs the
 * family facades data and the parent tree item it will sit under.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.IfcMapping.Visualization.TreeItems;

namespace Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters
{
    /// <summary>
    /// Registered per request under the lifetime scope tagged by IProjectLifetimeTag.
    /// </summary>
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class IfcMappingProfileClassTranslationRuleTreeItemDtoConverter : IfcMappingProfileTreeItemDtoConverterBase<IfcMappingProfileClassTranslationRuleTreeItem, IfcMappingProfileClassTranslationRuleTreeItemDto>
    #region Constructors

    {
        public IfcMappingProfileClassTranslationRuleTreeItemDtoConverter(IIfcMappingProfileDtoConverter dtoConverter) : base(dtoConverter)
        {
            // This null check runs only after the argument has already been passed to the base
            // constructor.
            Guard.ThrowIf.Argument.IsNull(dtoConverter);
        }

        #endregion
        #region Overrides

        protected override IfcMappingProfileClassTranslationRuleTreeItemDto ConvertToDto(IfcMappingProfileClassTranslationRuleTreeItem value)
        {
            Guard.ThrowIf.Argument.IsNull(value);

            return DtoConverter.ToDto(value);
        }

        /// <summary>
        /// Returns false when the shared converter cannot rebuild the item, and value may then be
        /// null, as MaybeNullWhen(false) tells callers.
        /// </summary>
        protected override bool TryConvertFromDto(IfcMappingProfileClassTranslationRuleTreeItemDto dto, IActualFamilyFacadesData familyFacadesData, IIfcMappingProfileTreeItem parent, [MaybeNullWhen(false)] out IfcMappingProfileClassTranslationRuleTreeItem? value)
        {
            Guard.ThrowIf.Argument.IsNull(parent);
            Guard.ThrowIf.Argument.IsNull(familyFacadesData);
            Guard.ThrowIf.Argument.IsNull(dto);

            return DtoConverter.TryFromDto(dto, familyFacadesData, parent, out value);
        }
    }

    #endregion
}
