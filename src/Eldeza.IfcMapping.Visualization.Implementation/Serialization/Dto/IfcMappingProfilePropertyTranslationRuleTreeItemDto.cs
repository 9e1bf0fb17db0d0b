/*
 * Serializable clipboard snapshot of a property translation rule tree item. The base constructor
 * records IfcMappingProfilePropertyTranslationRuleTreeItem as the type it stands for, and
 * init-only properties hold the rule's ids, names, category, masks and mask dependency lists.
 */
using System;
using System.Collections.Generic;
using Eldeza.Clipboard.Dto;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto
{
    [Serializable]
    public sealed class IfcMappingProfilePropertyTranslationRuleTreeItemDto : CustomClipboardDto
    {
        #region Constructors

        public IfcMappingProfilePropertyTranslationRuleTreeItemDto():
            base(typeof(IfcMappingProfilePropertyTranslationRuleTreeItem))
        {

        }

        #endregion

        #region  Public Properties

        /// <summary>
        /// Ids are held in the DTO id types DtoDataValueFieldId and DtoTypeDefinitionId.
        /// </summary>
        public DtoDataValueFieldId PropertyId { get; init; }

        public string IfcPropertyName { get; init; }

        public DtoTypeDefinitionId EldezaTypeDefinitionId { get; init; }

        public string EldezaTypeName { get; init; }

        public string IfcTypeName { get; init; }

        public string IfcPropertyCategory { get; init; }

        public string IfcExportMask { get; init; }

        public string IfcImportMask { get; init; }

        /// <summary>
        /// Neither dependency list has a default, so each stays null unless an object initializer
        /// sets it.
        /// </summary>
        public List<DtoIfcMappingImportMaskDependency> IfcImportMaskDependencies { get; init; }

        public List<DtoIfcMappingExportMaskDependency> IfcExportMaskDependencies { get; init; }

        #endregion
    }
}
