/*
 * Converts a property filter condition to and from a flat DTO. The condition's ReferenceValue
 * consists of a value type, a constant and a formula with its identifier dependencies. ToDto
 * spreads these parts across separate DTO members, and FromDto puts them back together. Constants
 * go through an injected DtoTypedObjectConverter, and formula identifiers go through a
 * nested-identifier converter that the class creates for itself.
 */
using Eldeza.CommonValueObjects;
using Prisarix.Collections.WriteProtected;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using static Prisarix.StructLinq.StructEnumerableToSystemCollectionExtensions;
// ReSharper disable SuggestVarOrType_BuiltInTypes
// ReSharper disable SuggestVarOrType_SimpleTypes

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <summary>
/// Преобразователь типа <see cref="PropertyFilterCondition"/> в нативное для JSON-сериализации представление и обратно.
/// </summary>
[Internal]
internal sealed class PropertyFilterConditionConverter : DtoConverter<PropertyFilterCondition, DtoPropertyFilterCondition>
{
	/// <summary>
	/// The converter is supplied from outside, so the caller decides how typed constant values are
	/// serialized.
	/// </summary>
	private readonly DtoTypedObjectConverter _dtoTypedObjectConverter;
	/// <summary>
	/// Created in the constructor rather than injected, and used for each formula identifier in
	/// both directions.
	/// </summary>
	private readonly DtoNestedFamilyFieldIdentifierConverter _nestedFamilyFieldIdentifierConverter;

	public PropertyFilterConditionConverter(DtoTypedObjectConverter dtoTypedObjectConverter)
	{
		ThrowIf.Argument.IsNull(dtoTypedObjectConverter, nameof(dtoTypedObjectConverter));
		_dtoTypedObjectConverter = dtoTypedObjectConverter;
		_nestedFamilyFieldIdentifierConverter = new DtoNestedFamilyFieldIdentifierConverter();
	}

	/// <inheritdoc />
	public override DtoPropertyFilterCondition ToDto(PropertyFilterCondition objInstance)
	{
		ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));
		// The constant, formula and identifiers are all written whatever the ReferenceValueType
		// is, so the DTO holds both alternatives and the type field chooses between them.
		return new DtoPropertyFilterCondition
		{
			ReferenceValueType = objInstance.ReferenceValue.ReferenceValueType,
			ReferenceValue = _dtoTypedObjectConverter.ToDto(objInstance.ReferenceValue.ConstantValue),
			ComparisonOperator = objInstance.Operator,
			ReferenceValueFormula = objInstance.ReferenceValue.FormulaValue.Formula,
			ReferenceValueFormulaIdentifiers = objInstance.ReferenceValue.FormulaValue.PropertyIdentifiers.Select(id => _nestedFamilyFieldIdentifierConverter.ToDto(id)).ToList()
		};
	}

	/// <inheritdoc />
	public override PropertyFilterCondition FromDto(DtoPropertyFilterCondition dtoObject)
	{
		ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));
		// Only the constant value is required, and a missing one throws DtoWasNotInitException.
		// The formula members are optional.
		if (dtoObject.ReferenceValue == null)
			throw new DtoWasNotInitException($"{nameof(DtoPropertyFilterCondition)}.{nameof(DtoPropertyFilterCondition.ReferenceValue)}");
		// Identifiers that are absent become an empty list, so a DTO written without a formula
		// still yields a formula with no dependencies.
		ConstantList<NestedFamilyFieldIdInHierarchy> dependencies = dtoObject.ReferenceValueFormulaIdentifiers?.ToConstantList(id => _nestedFamilyFieldIdentifierConverter.FromDto(id)) ??
		                                                            ConstantList<NestedFamilyFieldIdInHierarchy>.Empty;
		TypedObject constantValue = _dtoTypedObjectConverter.FromDto(dtoObject.ReferenceValue);
		ComparisonOperator comparisonOperator = dtoObject.ComparisonOperator;
		ReferenceValueType referenceValueType = dtoObject.ReferenceValueType;
		// A null formula becomes an empty string. For example, a DTO with only a constant and a
		// type gives ReferenceValueFormula("", empty list).
		ReferenceValueFormula formulaValue = new ReferenceValueFormula(dtoObject.ReferenceValueFormula ?? String.Empty, dependencies);
		// The parts are put back in the same grouping that ToDto took apart, so converting to a
		// DTO and back keeps the type, constant, formula, identifiers and operator.
		return new PropertyFilterCondition(new ReferenceValue(referenceValueType, constantValue, formulaValue), comparisonOperator);
	}
}
