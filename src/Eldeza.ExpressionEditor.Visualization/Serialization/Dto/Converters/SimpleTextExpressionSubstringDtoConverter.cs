/*
 * Converts plain text expression substrings to and from a text DTO that carries the text and the
 * assembly-qualified type name. It has no dependencies; each direction checks the runtime type of
 * its input, throws ArgumentException on a mismatch, and copies the Text across.
 */
using System;
using Eldeza.Clipboard;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Guard;

namespace Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class SimpleTextExpressionSubstringDtoConverter : IExpressionSubstringDtoConverter
{
    public Type ValueType => typeof(SimpleTextExpressionSubstring);

    public ExpressionSubstringDto ToDto(IExpressionSubstring value, ISerializationContext context)
    {
        ThrowIf.Argument.IsNull(value);
        if (value is not SimpleTextExpressionSubstring textExpressionSubstring)
            throw new ArgumentException(
                $"Type of input value has to be {typeof(TextExpressionSubstring)}, but was {value.GetType()}");
        // The DTO type differs from the substring type, so FromDto must accept
        // TextExpressionSubstringDto.
        return new TextExpressionSubstringDto
        {
            Text = textExpressionSubstring.Text,
            ValueTypeFullName = ValueType.AssemblyQualifiedName!
        };
    }

    public IExpressionSubstring FromDto(ExpressionSubstringDto value, ISerializationContext context)
    {
        ThrowIf.Argument.IsNull(value);
        if (value is not TextExpressionSubstringDto textExpressionSubstringDto)
            throw new ArgumentException(
                $"Type of input value has to be {typeof(TextExpressionSubstringDto)}, but was {value.GetType()}");
        // A DTO with null Text throws DtoWasNotInitException instead of producing an empty
        // substring; an empty string is copied as is.
        return new SimpleTextExpressionSubstring(
            textExpressionSubstringDto.Text ?? throw new DtoWasNotInitException("TextExpressionSubstringDto.Text"));
    }
}
