/*
 * Clipboard shape for one property filter condition, mapped through the base constructor to
 * PropertyFilterCondition. It stores the comparison operator and reference value type as ints, a
 * typed value, and a formula with the field identifiers it uses.
 */
using System;
using System.Collections.Generic;
using Eldeza.Clipboard.Dto;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto;

[Serializable]
public sealed class PropertyFilterConditionDto : CustomClipboardDto
{
    public PropertyFilterConditionDto() : base(typeof(PropertyFilterCondition))
    {
    }

    public int ReferenceValueType
    {
        get; init;
    }

    public ClipboardTypedObjectDto TypedObject
    {
        get; init;
    }

    public int ComparisonOperator
    {
        get; init;
    }

    public string ReferenceValueFormula
    {
        get; init;
    }

    public List<DtoNestedFamilyFieldIdentifier> ReferenceValueFormulaIdentifiers
    {
        get; init;
    }
}
