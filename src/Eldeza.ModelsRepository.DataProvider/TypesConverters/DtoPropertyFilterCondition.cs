/*
 * Init-only, serializable record of a property filter condition. It holds a comparison operator
 * and the reference value kind, plus nullable slots for a typed constant, a formula text and the
 * formula's nested field identifiers.
 */
using System;
using System.Collections.Generic;

#pragma warning disable 1591

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

[Serializable]
public sealed class DtoPropertyFilterCondition
{
	public DtoTypedObject? ReferenceValue { get; init; }

	public ComparisonOperator ComparisonOperator { get; init; }

	public ReferenceValueType ReferenceValueType { get; init; }

	public string? ReferenceValueFormula { get; init; }

	public List<DtoNestedFamilyFieldIdentifier>? ReferenceValueFormulaIdentifiers { get; init; }
}
