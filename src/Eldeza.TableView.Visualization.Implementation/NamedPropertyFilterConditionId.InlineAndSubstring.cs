/*
 * Represents a reference to a property filter condition inside an expression editor's text. The
 * substring carries the condition id, its display text and an error flag. GetInline turns the
 * substring into a styled inline through Create, and AddReferenceAndPlaceholder writes the
 * condition's placeholder into a reference builder.
 */
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.ModelsRepository.DataProvider;
using System.Windows;
using System.Windows.Documents;

namespace Eldeza.TableView.Visualization.Implementation;

internal sealed class TableViewPropertyFilterConditionInline : ExpressionInlineBase
{
    public TableViewPropertyFilterConditionInline()
    {
    }

    private TableViewPropertyFilterConditionInline(IExpressionSubstring substring, System.Windows.Media.Brush brush, FontWeight fontWeight)
        : base(substring, brush, fontWeight)
    {
    }

    /// <summary>
    /// Picks the error foreground when the substring is marked with an error and the atomic
    /// foreground otherwise; the weight is always the atomic weight.
    /// </summary>
    internal static TableViewPropertyFilterConditionInline Create(IExpressionSubstring substring)
    {
        Guard.ThrowIf.Argument.IsNull(substring, nameof(substring));

        return new TableViewPropertyFilterConditionInline(
            substring,
            substring.HasError ? ErrorForeground : AtomicForeground,
            AtomicFontWeight);
    }
}

internal sealed class TableViewPropertyFilterConditionSubstring : IExpressionSubstring<PropertyFilterExpressionReferenceBuilder<FamilyId>>
{
    public TableViewPropertyFilterConditionSubstring(FamilyId id, string text, bool hasError)
    {
        Guard.ThrowIf.Argument.IsNull(text, nameof(text));

        Id = id;
        Text = text;
        HasError = hasError;
    }

    public string Text { get; }

    public bool HasError { get; }

    private FamilyId Id { get; }

    public Inline GetInline()
    {
        return TableViewPropertyFilterConditionInline.Create(this);
    }

    public void AddReferenceAndPlaceholder(PropertyFilterExpressionReferenceBuilder<FamilyId> referenceBuilder)
    {
        Guard.ThrowIf.Argument.IsNull(referenceBuilder, nameof(referenceBuilder));

        // The escaped braces wrap the builder's index in literal braces: if AddOrFindConditionId
        // returns 3, the appended text is {3}.
        referenceBuilder.Append($"{{{referenceBuilder.AddOrFindConditionId(Id)}}}");
    }
}
