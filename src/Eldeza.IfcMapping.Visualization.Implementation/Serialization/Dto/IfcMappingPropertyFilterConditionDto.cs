/*
 * Serializable clipboard snapshot of a PropertyFilterCondition. It holds the reference value type
 * and comparison operator as plain ints, a typed object, and a formula with the nested family
 * field identifiers it uses.
 */
using System;
using System.Collections.Generic;
using Eldeza.Clipboard.Dto;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto
{
    [Serializable]
    public sealed class IfcMappingPropertyFilterConditionDto : CustomClipboardDto
    {
        #region  Constructors

        public IfcMappingPropertyFilterConditionDto() : base(typeof(PropertyFilterCondition))
        {

        }

        #endregion

        #region  Public Properties

        /// <summary>
        /// Kept as an int, so any number round-trips, and nothing here checks which values are
        /// valid.
        /// </summary>
        public int ReferenceValueType { get; init; }

        public ClipboardTypedObjectDto TypedObject { get; init; }

        public int ComparisonOperator { get; init; }

        public string ReferenceValueFormula { get; init; }

        public List<DtoNestedFamilyFieldIdentifier> ReferenceValueFormulaIdentifiers { get; init; }

        #endregion
    }
}
