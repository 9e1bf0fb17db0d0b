/*
 * Immutable description of one property. The constructor rejects a null id, display name, category
 * name, clarification, value type or range values, then copies all sixteen arguments into get-only
 * properties, and nothing changes afterwards.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using System;

namespace Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage
{
#nullable disable
    internal sealed class PropertyDescriptionData : IPropertyDescriptionData
    {
        /// <summary>
        /// Value, watermark and evaluation dependencies are not checked and may be null. No
        /// consistency between Value and ValueType is checked here.
        /// </summary>
        public PropertyDescriptionData(DataValueFieldId propertyId, string displayName, string categoryName, string clarification, object value, Type valueType,
                                       bool? isUnlocked, bool isPropertyMetaDataEditable, bool isConstantEditable, bool isFormulaEditable,
                                       bool isDiscardable, bool isUnlockEditable, string watermark, PropertyEvaluationState? evaluationState, EvaluationDependencies evaluationDependencies,
                                       RangeValues rangeValidValues)
        {
            ThrowIf.Argument.IsNull(propertyId, nameof(propertyId));
            ThrowIf.Argument.IsNull(displayName, nameof(displayName));
            ThrowIf.Argument.IsNull(categoryName, nameof(categoryName));
            ThrowIf.Argument.IsNull(valueType, nameof(valueType));
            ThrowIf.Argument.IsNull(clarification, nameof(clarification));
            // Range values must be present even when there are none; callers pass an empty set
            // rather than null.
            ThrowIf.Argument.IsNull(rangeValidValues, nameof(rangeValidValues));

            PropertyId = propertyId;
            DisplayName = displayName;
            CategoryName = categoryName;
            Clarification = clarification;
            Value = value;
            ValueType = valueType;
            IsUnlocked = isUnlocked;
            IsPropertyMetaDataEditable = isPropertyMetaDataEditable;
            IsConstantEditable = isConstantEditable;
            IsFormulaEditable = isFormulaEditable;
            IsDiscardable = isDiscardable;
            IsUnlockEditable = isUnlockEditable;
            Watermark = watermark;
            EvaluationState = evaluationState;
            EvaluationDependencies = evaluationDependencies;
            RangeValidValues = rangeValidValues;
        }

        public DataValueFieldId PropertyId { get; }
        public string DisplayName { get; }
        public string CategoryName { get; }
        public string Clarification { get; }
        /// <summary>
        /// Value may be null, and nothing here ensures it is an instance of ValueType.
        /// </summary>
        public object Value { get; }
        public Type ValueType { get; }
        /// <summary>
        /// Unlike the other flags, IsUnlocked and EvaluationState are nullable, so a description
        /// can carry no definite value for them.
        /// </summary>
        public bool? IsUnlocked { get; }
        public bool IsPropertyMetaDataEditable { get; }
        public bool IsConstantEditable { get; }
        public bool IsFormulaEditable { get; }
        public bool IsDiscardable { get; }
        public bool IsUnlockEditable { get; }
        public string Watermark { get; }
        public PropertyEvaluationState? EvaluationState { get; }
        public EvaluationDependencies EvaluationDependencies { get; }
        public RangeValues RangeValidValues { get; }
    }
}
