/*
 * Converts editor text property filter substrings to and from their DTO by storing only the Text
 * and the assembly-qualified value type name. It fills in the two hooks of the property filter
 * base class: the typed ToDto builds the DTO, and TryExtractValueArgsFromDto hands the text back
 * so the base can rebuild the substring through the injected creator.
 */
using Eldeza.Clipboard;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Guard;

namespace Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class EditorTextPropertyFilterExpressionSubstringDtoConverter :
    PropertyFilterExpressionSubstringDtoConverterBase<EditorTextPropertyFilterExpressionSubstring, string,
        EditorTextPropertyFilterExpressionSubstringDto>
{
    public EditorTextPropertyFilterExpressionSubstringDtoConverter(
        IExpressionSubstringCreator<string, EditorTextPropertyFilterExpressionSubstring> substringCreator)
        : base(substringCreator)
    {
        // The base constructor runs first and already rejects null, so this check is never the one
        // that fires.
        ThrowIf.Argument.IsNull(substringCreator);
    }

    protected override EditorTextPropertyFilterExpressionSubstringDto ToDto(
        EditorTextPropertyFilterExpressionSubstring objInstance)
    {
        // Not null when reached through the base ToDto, which checks and casts first; this guards
        // direct calls.
        ThrowIf.Argument.IsNull(objInstance);
        return new EditorTextPropertyFilterExpressionSubstringDto
        {
            Text = objInstance.Text,
            ValueTypeFullName = ValueTypeFullName
        };
    }

    protected override bool TryExtractValueArgsFromDto(EditorTextPropertyFilterExpressionSubstringDto dtoObject,
        ISerializationContext context, out string args)
    {
        ThrowIf.Argument.IsNull(dtoObject);
        // A missing Text throws DtoWasNotInitException rather than returning false, so this class
        // never sends the base to CreateWithError.
        args = dtoObject.Text ??
               throw new DtoWasNotInitException("EditorTextPropertyFilterExpressionSubstringDto.Text");
        // Returning true sends the base FromDto to substringCreator.Create with the extracted
        // text.
        return true;
    }
}
