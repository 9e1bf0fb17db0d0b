/*
 * Code-behind that connects a text box with atomic inlines to the indirect formula view model. The
 * constructor subscribes to the view model's events. PropertyAdded inserts a property inline,
 * FunctionAdded inserts plain text, and FormulaChanged converts the box's paragraphs back to
 * substrings and saves them along with any errors. The box starts out filled from the view model's
 * FormulaSubstrings. After that, each edit only calls FormulaIsChanged, and it is left to the view
 * model to raise FormulaChanged. A save request sets DialogResult only while the formula is valid.
 */
using System.ComponentModel;
using System.Windows;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.ExpressionEditor.Visualization.View;
using Eldeza.Clipboard;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing;
using Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.Serializing;
using Eldeza.Windows.Input;
using Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.PropertyPage.FormulaEditing.Views;

public sealed partial class IndirectFormulaSettingWindow
{
    private readonly Eldeza.PropertyPage.FormulaEditing.ViewModels.IIndirectFormulaFieldSettingViewModel _viewModel;

    public IndirectFormulaSettingWindow(
        Eldeza.PropertyPage.FormulaEditing.ViewModels.IIndirectFormulaFieldSettingViewModel viewModel,
        IExpressionParagraphConverter<IIndirectFormulaSubstring> expressionParagraphConverter,
        IReadOnlyList<IAtomicInlineDtoConverter> serializers)
    {
        Guard.ThrowIf.Argument.IsNull(serializers);
        Guard.ThrowIf.Argument.IsNull(expressionParagraphConverter);
        Guard.ThrowIf.Argument.IsNull(viewModel);
        _viewModel = viewModel;
        // MaskTextBox is used right after this, so InitializeComponent has to run before the
        // handlers are attached.
        InitializeComponent();
        DataContext = _viewModel;
        // Only double-clicks on property inlines open the property editor, and this window is
        // passed along with the inline.
        MaskTextBox.AtomicInlineMouseDoubleClicked += (_, inline) =>
        {
            if (inline is IndirectFormulaInline indirectFormulaInline)
            {
                _viewModel.EditProperty(indirectFormulaInline, this);
            }
        };
        // The identifier's name and field id become an inline that is inserted as one atomic unit.
        _viewModel.PropertyAdded += (_, identifier) => MaskTextBox.Insert(GetFormattedPropertyInline(identifier));
        _viewModel.FunctionAdded += (_, text) => MaskTextBox.Insert(text);
        _viewModel.FormulaChanged += (_, _) =>
        {
            // The converter returns the substrings and reports any errors through findAllErrors,
            // and both go to SaveFormula.
            var result = expressionParagraphConverter.SplitParagraphsToExpressionSubstrings(MaskTextBox.Paragraphs,
                out var findAllErrors);
            _viewModel.SaveFormula(result, findAllErrors);
        };
        // Filled before TextChanged is subscribed, so a TextChanged raised while Reset runs
        // reaches no handler from here.
        MaskTextBox.Reset(
            expressionParagraphConverter.ExpressionToInlines(_viewModel.FormulaSubstrings));
        MaskTextBox.TextChanged += (_, _) =>
        {
            _viewModel.FormulaIsChanged();
        };
        // The state provider wraps the same view model that the other handlers use.
        MaskTextBox.ResetSerializers(serializers.ToReadOnly(),
            new IndirectFormulaStateProvider(_viewModel));
    }

    private void OnSaveRequested(object sender, EventArgs e)
    {
        // While the formula is invalid, DialogResult stays unset.
        if (_viewModel.IsFormulaValid)
        {
            DialogResult = true;
        }
    }

    /// <summary>
    /// Splits the identifier into its name and field id for the overload below.
    /// </summary>
    private static IndirectFormulaInline GetFormattedPropertyInline(
        NamedIndirectPropertyIdentifier indirectPropertyIdentifier)
    {
        return GetFormattedPropertyInline(indirectPropertyIdentifier.Name, indirectPropertyIdentifier.InstanceFieldId);
    }

    private static IndirectFormulaInline
        GetFormattedPropertyInline(string name, IndirectInstanceFieldId familyFieldIdentifier)
    {
        return IndirectFormulaInline.Create(IndirectFormulaPropertySubstring.Create(name, familyFieldIdentifier));
    }

    protected override void OnClosing(CancelEventArgs e)
    {
        Guard.ThrowIf.Argument.IsNull(e);
        // The functions window is closed before the base closing logic runs.
        _viewModel.CloseFunctionsWindow();
        base.OnClosing(e);
    }
}
