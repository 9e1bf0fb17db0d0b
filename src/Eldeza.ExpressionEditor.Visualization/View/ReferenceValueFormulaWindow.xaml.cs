/*
 * Hosts a formula editor whose text box mixes plain text with atomic property inlines, all wired
 * to a formula view model in the constructor. View-model events insert property inlines or
 * function text. A formula-change event splits the paragraphs back into substrings and saves them
 * with a validity flag. Double-clicking a property inline hands it to the view model for editing,
 * and closing the window first closes the view model's functions window.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.ExpressionEditor.Visualization.ViewModel;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics;

namespace Eldeza.ExpressionEditor.Visualization.View;

/// <summary>
/// Interaction logic for ReferenceValueFormulaWindow.xaml
/// </summary>
public sealed partial class ReferenceValueFormulaWindow : Window
{
    private readonly IReferenceValueFormulaViewModel _viewModel;

    public ReferenceValueFormulaWindow(IReferenceValueFormulaViewModel viewModel,
        IExpressionParagraphConverter<IReferenceValueFormulaSubstring> paragraphConverter,
        IReadOnlyList<IAtomicInlineDtoConverter> serializers)
    {
        Guard.ThrowIf.Argument.IsNull(serializers);
        Guard.ThrowIf.Argument.IsNull(paragraphConverter);
        Guard.ThrowIf.Argument.IsNull(viewModel);
        _viewModel = viewModel;
        InitializeComponent();
        
        DataContext = _viewModel;
        
        // Other kinds of atomic inline are ignored; this window is passed to the view model
        // together with the clicked property inline.
        FormulaTextBox.AtomicInlineMouseDoubleClicked += (_, inline) =>
        {
            if (inline is ReferenceValueFormulaInline referencePropertyInline)
            {
                _viewModel.EditProperty(referencePropertyInline, this);
            }
        };

        // Each added property becomes an atomic inline that shows its name and carries its family
        // field identifier.
        _viewModel.PropertyAdded += (_, identifier) => FormulaTextBox.Insert(GetFormattedPropertyInline(identifier));

        _viewModel.FormulaChanged += (_, _) =>
        {
            var substrings = paragraphConverter.SplitParagraphsToExpressionSubstrings(FormulaTextBox.Paragraphs, out var isValid);
            _viewModel.SaveFormula(substrings, isValid);
        };

        _viewModel.FunctionAdded += (_, text) => FormulaTextBox.Insert(text);
        FormulaTextBox.Reset(paragraphConverter.ExpressionToInlines(_viewModel.FormulaSubstrings));
        // Attached after Reset, so loading the stored formula is not reported to the view model as
        // a change.
        FormulaTextBox.TextChanged += (_, _) => _viewModel.FormulaIsChanged();
        // Serializers are given no serialization context here, whereas the property-filter window
        // passes a state provider.
        FormulaTextBox.ResetSerializers(serializers.ToReadOnly(), serializationContext: null);
    }

    private static ReferenceValueFormulaInline GetFormattedPropertyInline(
        NamedNestedFamilyFieldIdentifier propertyIdentifier)
    {
        return ReferenceValueFormulaInline.Create(
            ReferenceValueFormulaPropertySubstring.Create(propertyIdentifier.Name, propertyIdentifier.FamilyFieldIdentifier));
    }

    protected override void OnClosing(CancelEventArgs e)
    {
        Guard.ThrowIf.Argument.IsNull(e);
        // The functions window is closed as soon as this window starts closing, before the base
        // handling runs.
        _viewModel.CloseFunctionsWindow();
        base.OnClosing(e);
    }

}
