/*
 * Keeps a rich-text expression editor in step with a list of property-filter conditions held by a
 * view model. Each condition appears in the text as one or more atomic inlines, and a map from
 * condition id to those inlines lets the view model's condition events find them. Selecting a
 * condition inserts a new bracketed inline, changing one rewrites the text and error colouring of
 * every copy, and removing one deletes all its copies. The text is loaded once from the view
 * model's substrings. When the view model reports an expression change, the paragraphs are split
 * back into substrings and saved with a validity flag.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Documents;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;
using Eldeza.Clipboard;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.ExpressionEditor.Visualization.ViewModel;
using Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics;

namespace Eldeza.ExpressionEditor.Visualization.View;

/// <summary>
/// Interaction logic for PropertyFilterExpressionWindow.xaml
/// </summary>
public sealed partial class PropertyFilterExpressionWindow : Window
{
    private readonly IPropertyFilterExpressionViewModel _viewModel;
    private readonly IExpressionParagraphConverter<IEditorPropertyFilterExpressionSubstring> _expressionParagraphConverter;
    /// <summary>
    /// One condition can be placed in the expression more than once, so each id keeps a list of
    /// every inline that shows it.
    /// </summary>
    private readonly Dictionary<ExpressionConditionId, List<PropertyFilterConditionInline>> _inlineByConditionId = new();

    public PropertyFilterExpressionWindow(IPropertyFilterExpressionViewModel viewModel,
        IExpressionParagraphConverter<IEditorPropertyFilterExpressionSubstring> expressionParagraphConverter,
        IReadOnlyList<IAtomicInlineDtoConverter> serializers)
    {
        Guard.ThrowIf.Argument.IsNull(expressionParagraphConverter);
        Guard.ThrowIf.Argument.IsNull(serializers);
        Guard.ThrowIf.Argument.IsNull(viewModel);
        _viewModel = viewModel;
        _expressionParagraphConverter = expressionParagraphConverter;

        InitializeComponent();

        DataContext = _viewModel;

        ExpressionTextBox.ResetSerializers(serializers.ToReadOnly(), new PropertyFilterExpressionStateProvider(_viewModel.ConditionsViewModel));

        // Inlines added by the text box itself are registered here as well as those inserted on
        // selection, so later change and remove events reach them too.
        ExpressionTextBox.AtomicInlineAdded += (_, inline) => TryRememberIfLogicalExpression(inline);

        _viewModel.ConditionsViewModel.ConditionSelected += (_, condition) => OnConditionSelected(condition);
        _viewModel.ConditionsViewModel.ConditionChanged += (_, condition) => OnConditionChanged(condition);
        _viewModel.ConditionsViewModel.ConditionRemoved += (_, condition) => OnConditionRemoved(condition);

        _viewModel.ExpressionChanged += (_, _) => OnExpressionChanged();

        // The loaded inlines are recorded before Reset, so condition events that arrive afterwards
        // also reach text that came from the stored expression.
        var inlines = expressionParagraphConverter.ExpressionToInlines(_viewModel.ExpressionSubstrings);

        foreach (var inline in inlines)
        {
            TryRememberIfLogicalExpression(inline);
        }

        ExpressionTextBox.Reset(inlines);
        // Attached only after Reset, so loading the initial inlines does not pass through this
        // handler and report a change to the view model.
        ExpressionTextBox.TextChanged += (_, _) => _viewModel.ExpressionIsChanged();
    }

    private void TryRememberIfLogicalExpression(Inline inline)
    {
        // Only condition inlines whose substring carries a condition id are tracked; plain text
        // and other atomic inlines are ignored.
        if (inline is not PropertyFilterConditionInline logicalExpressionInline ||
            logicalExpressionInline.Substring is not EditorPropertyFilterConditionSubstring conditionSubstring)
        {
            return;
        }

        RememberLogicalExpressionInline(conditionSubstring.ConditionId, logicalExpressionInline);
    }

    private void RememberLogicalExpressionInline(ExpressionConditionId conditionId,
        PropertyFilterConditionInline inline)
    {
        // GetOrAdd creates an empty list the first time an id is seen, so a second copy of the
        // same condition is appended instead of replacing the first.
        _inlineByConditionId.GetOrAdd(conditionId, () => []).Add(inline);
    }

    private void OnConditionSelected(NamedEditorPropertyFilterCondition condition)
    {
        var inline = GetFormattedConditionInline(condition);
        ExpressionTextBox.Insert(inline);
        // Recording the inline right after insertion means a later rename or removal of this
        // condition also updates this copy.
        RememberLogicalExpressionInline(condition.ConditionId, inline);
    }

    private void OnConditionChanged(NamedEditorPropertyFilterCondition condition)
    {
        // A condition that was never placed in the text has no inlines, so its change needs no
        // visual update.
        if (!_inlineByConditionId.TryGetValue(condition.ConditionId, out var inlines))
        {
            return;
        }

        foreach (var propertyFilterConditionInline in inlines)
        {
            propertyFilterConditionInline.AtomicText = GetConditionInlineText(condition);
            propertyFilterConditionInline.ChangeForeground(condition.HasError);
            if (propertyFilterConditionInline.Substring is EditorPropertyFilterConditionSubstring editorPropertyFilterConditionSubstring)
            {
                // The substring's flag is updated as well as the colour, so the error state is
                // carried along when the paragraphs are later split into substrings.
                editorPropertyFilterConditionSubstring.HasError = condition.HasError;
            }
        }
    }

    private void OnConditionRemoved(ExpressionConditionId conditionId)
    {
        // Remove both drops the id from the map and returns its inlines, so the condition stops
        // being tracked even if none of its inlines are still in the text.
        if (!_inlineByConditionId.Remove(conditionId, out var inlines))
        {
            return;
        }

        // Only the inlines recorded for this id are removed; inlines of other conditions stay.
        ExpressionTextBox.RemoveAtomicInlines<PropertyFilterConditionInline>(inline => inlines.Contains(inline));
    }

    private void OnExpressionChanged()
    {
        var substrings = _expressionParagraphConverter.SplitParagraphsToExpressionSubstrings(ExpressionTextBox.Paragraphs, out var isValid);
        _viewModel.SaveExpression(substrings, isValid);
    }

    private static PropertyFilterConditionInline GetFormattedConditionInline(
        NamedEditorPropertyFilterCondition condition)
    {
        return PropertyFilterConditionInline.Create(new EditorPropertyFilterConditionSubstring(condition.ConditionId,
            GetConditionInlineText(condition), condition.HasError));
    }

    private static string GetConditionInlineText(NamedEditorPropertyFilterCondition condition)
    {
        // For example, a condition named "Width = 5" gives "[Width = 5]". New inlines and renamed
        // existing ones both use this text, so their format always matches.
        return $"[{condition.Name}]";
    }
}
