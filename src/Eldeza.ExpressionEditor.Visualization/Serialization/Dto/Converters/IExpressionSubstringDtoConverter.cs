using Eldeza.Clipboard;
using Eldeza.ExpressionEditor.Visualization.Substring;

namespace Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters;

/// <summary>
/// Converts the expression pieces of <see cref="ValueType"/> to their clipboard form and back.
/// </summary>
public interface IExpressionSubstringDtoConverter
{
    Type ValueType { get; }

    ExpressionSubstringDto ToDto(IExpressionSubstring value, ISerializationContext context);

    IExpressionSubstring FromDto(ExpressionSubstringDto value, ISerializationContext context);
}
