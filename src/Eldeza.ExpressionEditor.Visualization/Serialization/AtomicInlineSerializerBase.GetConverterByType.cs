using Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters;
using Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics;

namespace Eldeza.ExpressionEditor.Visualization.Serialization;

public abstract partial class AtomicInlineSerializerBase<TInline, TInlineDto>
{
    /// <summary>
    /// The converter of the pieces of the given type; a type with no converter fails the precondition.
    /// </summary>
    protected IExpressionSubstringDtoConverter GetConverterOrThrow(Type type)
    {
        Guard.ThrowIf.Precondition.Failed(_maskSubstringDtoConverters.TryGetValue(type, out var converter), $"No converter of the type `{type}`");
        return converter!;
    }
}
