/*
 * Converts an editor property filter condition substring to a serializable DTO and back, working
 * with a base class that receives a substring creator. Writing copies the condition id, the error
 * flag and the value type name. Reading resolves the condition's display name through a state
 * provider, which the serialization context must also implement.
 */
using Eldeza.Clipboard;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEditor.Visualization.Resources;
using Eldeza.ExpressionEditor.Visualization.Serialization.Dto;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class EditorPropertyFilterExpressionSubstringDtoConverter
    : PropertyFilterExpressionSubstringDtoConverterBase<EditorPropertyFilterConditionSubstring,
        NamedEditorPropertyFilterCondition,
        PropertyFilterExpressionSubstringDto>
{
    public EditorPropertyFilterExpressionSubstringDtoConverter(
        IExpressionSubstringCreator<NamedEditorPropertyFilterCondition,
            EditorPropertyFilterConditionSubstring>
            substringCreator)
        : base(substringCreator)
    {
        // The base constructor receives substringCreator before this check runs, since the base
        // call always precedes the constructor body.
        Guard.ThrowIf.Argument.IsNull(substringCreator, nameof(substringCreator));
    }

    protected override PropertyFilterExpressionSubstringDto ToDto(EditorPropertyFilterConditionSubstring objInstance)
    {
        Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));

        // ValueTypeFullName is not a member of objInstance; it is read from this converter.
        return new PropertyFilterExpressionSubstringDto
        {
            ConditionId = ExpressionConditionIdDtoConverter.ToDto(objInstance.ConditionId),
            HasError = objInstance.HasError,
            ValueTypeFullName = ValueTypeFullName
        };
    }

    protected override bool TryExtractValueArgsFromDto(PropertyFilterExpressionSubstringDto dtoObject,
        ISerializationContext context,
        out NamedEditorPropertyFilterCondition args)
    {
        Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));

        // A context that is null or not a state provider is a soft failure: the method returns
        // false with an empty id, the invalid-expression text and a true flag. This check comes
        // before the ConditionId check, so a DTO without an id yields false here rather than an
        // exception.
        var propertyFilterExpressionStateProvider = context as IPropertyFilterExpressionStateProvider;

        if (propertyFilterExpressionStateProvider == null)
        {
            args = new NamedEditorPropertyFilterCondition(ExpressionConditionId.Empty,
                Strings.ExpressionIsInvalid, true);

            return false;
        }

        // A DTO lacking a condition id counts as malformed and throws, whereas an unknown id only
        // returns false below.
        if (dtoObject.ConditionId == null)
        {
            throw new DtoWasNotInitException($"{nameof(PropertyFilterExpressionSubstringDto)}." +
                                             $"{nameof(PropertyFilterExpressionSubstringDto.ConditionId)}");
        }

        var conditionId = ExpressionConditionIdDtoConverter.FromDto(dtoObject.ConditionId);

        // An id that is absent from ConditionsNames gives false, but args keeps the decoded id
        // alongside the invalid-expression text and a true flag.
        if (!propertyFilterExpressionStateProvider.ConditionsNames.TryGetValue(conditionId, out var conditionName))
        {
            args = new NamedEditorPropertyFilterCondition(conditionId, Strings.ExpressionIsInvalid, true);

            return false;
        }

        // On success the third argument comes from the DTO's HasError, so a condition serialized
        // with HasError set stays flagged.
        args = new NamedEditorPropertyFilterCondition(conditionId, conditionName, dtoObject.HasError);

        return true;
    }
}
