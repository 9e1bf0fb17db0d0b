/*
 * Converts reference value formula property substrings to a DTO that holds only the nested family
 * field identifier and the value type name. The display name is not stored: FromDto maps the
 * identifier back and looks the name up again in the current family facades data from the injected
 * provider. A failed lookup yields the substring's error variant instead of an exception.
 */
using System;
using Eldeza.Clipboard;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.FamiliesExplorer;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Guard;

namespace Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ReferenceValueFormulaSubstringDtoConverter : IExpressionSubstringDtoConverter
{
    private readonly IConcurrentActualFamilyFacadesDataProvider _actualFamilyFacadesDataProvider;
    /// <summary>
    /// Created once per converter instance and used for both directions of the field identifier
    /// mapping.
    /// </summary>
    private readonly DtoNestedFamilyFieldIdentifierConverter _fieldIdentifierConverter = new();

    public ReferenceValueFormulaSubstringDtoConverter(
        IConcurrentActualFamilyFacadesDataProvider actualFamilyFacadesDataProvider)
    {
        ThrowIf.Argument.IsNull(actualFamilyFacadesDataProvider);
        _actualFamilyFacadesDataProvider = actualFamilyFacadesDataProvider;
    }

    /// <summary>
    /// Also used as the source of ValueTypeFullName written by ToDto.
    /// </summary>
    public Type ValueType => typeof(ReferenceValueFormulaPropertySubstring);

    public ExpressionSubstringDto ToDto(IExpressionSubstring value, ISerializationContext context)
    {
        ThrowIf.Argument.IsNull(value);
        if (value is not ReferenceValueFormulaPropertySubstring referenceValueFormulaPropertySubstring)
            throw new ArgumentException(
                $"Type of input value has to be {typeof(ReferenceValueFormulaPropertySubstring)}, but was {value.GetType()}");
        // The cast selects the DtoConverter<NestedFamilyFieldIdInHierarchy,
        // DtoNestedFamilyFieldIdentifier> view of the field converter, so its ToDto maps the field
        // id to its DTO form.
        return new ReferenceValueFormulaPropertySubstringDto
        {
            FieldIdentifier =
                ((DtoConverter<NestedFamilyFieldIdInHierarchy, DtoNestedFamilyFieldIdentifier>)_fieldIdentifierConverter)
                .ToDto(referenceValueFormulaPropertySubstring.FieldId),
            ValueTypeFullName = ValueType.AssemblyQualifiedName!
        };
    }

    public IExpressionSubstring FromDto(ExpressionSubstringDto value, ISerializationContext context)
    {
        ThrowIf.Argument.IsNull(value);
        if (value is not ReferenceValueFormulaPropertySubstringDto referenceValueFormulaPropertySubstringDto)
            throw new ArgumentException(
                $"Type of input value has to be {typeof(ReferenceValueFormulaPropertySubstringDto)}, but was {value.GetType()}");

        // A DTO without a field identifier throws instead of producing an error substring, since
        // there is no id to build one from.
        if (referenceValueFormulaPropertySubstringDto.FieldIdentifier is null)
            throw new DtoWasNotInitException("ReferenceValueFormulaPropertySubstringDto.FieldIdentifier");
        var fieldId =
            ((DtoConverter<NestedFamilyFieldIdInHierarchy, DtoNestedFamilyFieldIdentifier>)_fieldIdentifierConverter)
            .FromDto(referenceValueFormulaPropertySubstringDto.FieldIdentifier);
        // The name is looked up in the facades data as returned at this call, so the same DTO can
        // resolve differently as that data changes.
        if (!PropertyNameProvider.TryGetAtomicPropertyName(fieldId,
                _actualFamilyFacadesDataProvider.GetActualFamilyFacadesData(), out string? uiName))
            return ReferenceValueFormulaPropertySubstring.CreateWithError(fieldId);

        // Reached only when the lookup succeeded, so uiName is the resolved name.
        return ReferenceValueFormulaPropertySubstring.Create(uiName, fieldId);
    }
}
