/*
 * Maps a property filter condition to a flat DTO and back. The reference value's kind and the
 * comparison operator are stored as integers. The constant value and each formula property
 * identifier go through converters taken from the type definition schema, and the formula text is
 * copied unchanged. Both converters are fetched once in the constructor, so a schema that lacks
 * either one makes construction fail with InvalidOperationException instead of failing on a later
 * call.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Clipboard.Dto;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.StructLinq;

namespace Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IfcMappingPropertyFilterConditionDtoConverter : IIfcMappingPropertyFilterConditionDtoConverter
{
	private readonly IDtoConverter<TypedObject, DtoTypedObject> _typedObjectConverter;
	private readonly IDtoConverter<NestedFamilyFieldIdInHierarchy, DtoNestedFamilyFieldIdentifier> _nestedFamilyFieldIdentifierConverter;

    public IfcMappingPropertyFilterConditionDtoConverter(IConcurrentTypeDefinitionSchema definitionSchema)
    {
	    Guard.ThrowIf.Argument.IsNull(definitionSchema);
	    
	    _typedObjectConverter = definitionSchema.GetConverterOrThrow<TypedObject, DtoTypedObject>();
	    _nestedFamilyFieldIdentifierConverter = definitionSchema.GetConverterOrThrow<NestedFamilyFieldIdInHierarchy, DtoNestedFamilyFieldIdentifier>();
    }

	public IfcMappingPropertyFilterConditionDto ToDto(PropertyFilterCondition value)
    {
	    Guard.ThrowIf.Argument.IsNull(value);

		// Enums are stored as their underlying int values. Renumbering ReferenceValueType or
		// ComparisonOperator members therefore changes how saved DTOs read back: an operator
		// written as 3 is cast back to whichever member has the value 3.
		return new IfcMappingPropertyFilterConditionDto
		{
			ReferenceValueType = (int)value.ReferenceValue.ReferenceValueType,
			TypedObject = _typedObjectConverter.ToClipboardDto(value.ReferenceValue.ConstantValue),
			ComparisonOperator = (int)value.Operator,
			ReferenceValueFormula = value.ReferenceValue.FormulaValue.Formula,
			ReferenceValueFormulaIdentifiers = value.ReferenceValue.FormulaValue.PropertyIdentifiers.Select(id =>
				_nestedFamilyFieldIdentifierConverter.ToDto(id)).ToList()
		};
    }

	/// <summary>
	/// This method never returns false. A DTO missing its typed object, its formula or its
	/// identifier list throws DtoWasNotInitException, with a message that names the DTO type and
	/// the member, such as "IfcMappingPropertyFilterConditionDto.TypedObject". Otherwise a
	/// condition is always produced.
	/// </summary>
	public bool TryFromDto(IfcMappingPropertyFilterConditionDto dto, out PropertyFilterCondition value)
    {
	    Guard.ThrowIf.Argument.IsNull(dto);

		if (dto.TypedObject == null)
		{
			throw new DtoWasNotInitException($"{dto.GetType().Name}.{nameof(dto.TypedObject)}");
		}

		if (dto.ReferenceValueFormula == null)
		{
			throw new DtoWasNotInitException($"{dto.GetType().Name}.{nameof(dto.ReferenceValueFormula)}");
		}

		if (dto.ReferenceValueFormulaIdentifiers == null)
		{
			throw new DtoWasNotInitException($"{dto.GetType().Name}.{nameof(dto.ReferenceValueFormulaIdentifiers)}");
		}

        value = new PropertyFilterCondition(
			new ReferenceValue((ReferenceValueType)dto.ReferenceValueType,
				_typedObjectConverter.FromClipboardDto(dto.TypedObject),
				new ReferenceValueFormula(dto.ReferenceValueFormula,
					dto.ReferenceValueFormulaIdentifiers.ToConstantList(id => _nestedFamilyFieldIdentifierConverter.FromDto(id)))),
			(ComparisonOperator)dto.ComparisonOperator);
		return true;
    }
}
