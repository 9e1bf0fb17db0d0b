/*
 * Mask-specific paragraph converter. The base class does the splitting and calls back here to
 * create new-line and text substrings of the mask types.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.TableView.Visualization.Substrings;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.TableView.Visualization;

/// <summary>
/// <see cref="IExpressionParagraphConverter{TExpression}"/> implementation for <see cref="IMaskSubstring"/> case.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class TableViewMaskParagraphConverter : ExpressionParagraphConverterBase<IMaskSubstring>
{
    protected override IMaskSubstring CreateNewLineSubstring()
    {
        return new NewLineMaskSubstring();
    }

    protected override IMaskSubstring CreateTextSubstring(string text)
    {
        // Null text is rejected here before any substring is built.
        Guard.ThrowIf.Argument.IsNull(text);
        return new TextMaskSubstring(text);
    }
}
