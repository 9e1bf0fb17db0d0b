/*
 * Maps a property filter condition to a flat DTO and back. Enum members travel as their int
 * values, the constant reference value goes through the schema's typed-object converter, and each
 * formula identifier goes through the nested field identifier converter, so both converters must
 * be registered in the type definition schema before this class is created.
 */
using Eldeza.Clipboard;
using Eldeza.Clipboard.Dto;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.StructLinq;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters;

/// <summary>
/// Looks up the converter registered for TValue and throws InvalidOperationException when no
/// definition exists or when its converter does not map TValue to TDto, for example when it targets
/// a different DTO type.
/// </summary>
internal static class TypeDefinitionSchemaExtensions
{
    public static IDtoConverter<TValue, TDto> GetConverterOrThrow<TValue, TDto>(this IConcurrentTypeDefinitionSchema definitionSchema)
    {
        Guard.ThrowIf.Argument.IsNull(definitionSchema);

        if (definitionSchema.TryGetTypeDefinition(typeof(TValue), out var typedValueTypeDefinition)
            && typedValueTypeDefinition.DtoConverter is IDtoConverter<TValue, TDto> typedObjectConverter)
        {
            return typedObjectConverter;
        }

        throw new InvalidOperationException($"Could not find converter for type {typeof(TValue)}");
    }
}

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class PropertyFilterConditionDtoConverter
    : ClipboardDtoConverterBase<PropertyFilterCondition,PropertyFilterConditionDto>
{
    private readonly IDtoConverter<TypedObject, DtoTypedObject> _typedObjectConverter;

    private readonly IDtoConverter<NestedFamilyFieldIdInHierarchy, DtoNestedFamilyFieldIdentifier> _nestedFamilyFieldIdentifierConverter;

    /// <summary>
    /// Both converters are resolved once here, so a schema that lacks them makes construction fail
    /// instead of a later conversion.
    /// </summary>
    public PropertyFilterConditionDtoConverter(IConcurrentTypeDefinitionSchema definitionSchema)
    {
        Guard.ThrowIf.Argument.IsNull(definitionSchema);

        _typedObjectConverter = definitionSchema.GetConverterOrThrow<TypedObject, DtoTypedObject>();
        _nestedFamilyFieldIdentifierConverter =
            definitionSchema.GetConverterOrThrow<NestedFamilyFieldIdInHierarchy, DtoNestedFamilyFieldIdentifier>();
    }


    public override PropertyFilterConditionDto ToDto(PropertyFilterCondition value, ISerializationContext context)
    {
        Guard.ThrowIf.Argument.IsNull(value);

        // The constant value and the formula with its identifiers are all written regardless of
        // the reference value type, so the DTO carries both sides together.
        return new PropertyFilterConditionDto
        {
            ReferenceValueType = (int) value.ReferenceValue.ReferenceValueType,
            TypedObject = _typedObjectConverter.ToClipboardDto(value.ReferenceValue.ConstantValue),
            ComparisonOperator = (int) value.Operator,
            ReferenceValueFormula = value.ReferenceValue.FormulaValue.Formula,
            ReferenceValueFormulaIdentifiers = value.ReferenceValue.FormulaValue.PropertyIdentifiers
                .Select(id => _nestedFamilyFieldIdentifierConverter.ToDto(id)).ToList()
        };
    }

    public override bool TryFromDto(
        PropertyFilterConditionDto dto, 
        ISerializationContext context,
        out PropertyFilterCondition value)
    {
        Guard.ThrowIf.Argument.IsNull(dto);

        // All three fields are checked before anything is built, because the construction below
        // reads each of them.
        ThrowIfNotInitialized(dto.TypedObject, dto, nameof(dto.TypedObject));
        ThrowIfNotInitialized(dto.ReferenceValueFormula, dto, nameof(dto.ReferenceValueFormula));
        ThrowIfNotInitialized(dto.ReferenceValueFormulaIdentifiers, dto, nameof(dto.ReferenceValueFormulaIdentifiers));

        // The int casts reverse those in ToDto, so a stored operator value of 2 comes back as the
        // member whose value is 2.
        value = new PropertyFilterCondition(
            new ReferenceValue(
                (ReferenceValueType)dto.ReferenceValueType,
                _typedObjectConverter.FromClipboardDto(dto.TypedObject),
                new ReferenceValueFormula(
                    dto.ReferenceValueFormula,
                    dto.ReferenceValueFormulaIdentifiers
                        .ToConstantList(id => _nestedFamilyFieldIdentifierConverter.FromDto(id)))),
            (ComparisonOperator) dto.ComparisonOperator);

        // Nothing after the checks can report failure, so the method returns true whenever the
        // fields pass them.
        return true;
    }
}
