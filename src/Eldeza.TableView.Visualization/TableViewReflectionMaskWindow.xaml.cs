/*
 * Window for editing a reflection mask as rich text with atomic inlines. Events from the view
 * model insert property, nested property, counter and function text into the mask box, and
 * double-clicking a mask inline asks the view model to edit it. Text edits are reported to the
 * view model through MaskIsChanged. Whenever the view model raises MaskChanged, the window splits
 * the box's paragraphs back into mask substrings and passes them, with the invalid-substring flag,
 * to SaveMask.
 */
using System.ComponentModel;
using System.Windows;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.Visualization.Substrings;
using Eldeza.TableView.Visualization.ViewModels;
using Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.TableView.Visualization;

public sealed partial class TableViewReflectionMaskWindow : Window
{
    private readonly ITableViewReflectionMaskViewModel _viewModel;

    public TableViewReflectionMaskWindow(
        ITableViewReflectionMaskViewModel viewModel,
        IExpressionParagraphConverter<IMaskSubstring> expressionParagraphConverter,
        IReadOnlyList<IAtomicInlineDtoConverter> serializers)
    {
        Guard.ThrowIf.Argument.IsNull(expressionParagraphConverter);
        Guard.ThrowIf.Argument.IsNull(serializers);
        Guard.ThrowIf.Argument.IsNull(viewModel);

        _viewModel = viewModel;

        // MaskTextBox is created by InitializeComponent, so every use of it must come after this
        // call.
        InitializeComponent();

        DataContext = _viewModel;

        MaskTextBox.AtomicInlineMouseDoubleClicked += (_, inline) =>
        {
            // Inlines of other types are ignored, and this window is passed along with the inline.
            if (inline is TableViewMaskInline formattedInline)
            {
                _viewModel.EditProperty(formattedInline, this);
            }
        };

        // The serializers and a state provider over the view model are installed before any
        // content is loaded.
        MaskTextBox.ResetSerializers(serializers.ToReadOnly(), new MaskStateProvider(_viewModel));

        _viewModel.PropertyAdded += (_, identifier) => MaskTextBox.Insert(GetFormattedPropertyInline(identifier));
        _viewModel.NestedPropertyAdded += (_, identifier) => MaskTextBox.Insert(GetFormattedNestedPropertyInline(identifier));
        _viewModel.CountersViewModel.CounterSelected += (_, counter) => MaskTextBox.Insert(GetFormattedCounterInline(counter));
        _viewModel.FunctionAdded += (_, text) => MaskTextBox.Insert(text);
        _viewModel.MaskChanged += (_, _) =>
        {
            var substrings = expressionParagraphConverter.SplitParagraphsToExpressionSubstrings(MaskTextBox.Paragraphs, out var anyInvalidSubstringIsMet);
            _viewModel.SaveMask(substrings, anyInvalidSubstringIsMet);
        };

        // The saved substrings are loaded before TextChanged is subscribed, so filling the box
        // here is not reported back as a user edit.
        MaskTextBox.Reset(expressionParagraphConverter.ExpressionToInlines(_viewModel.MaskSubstrings));
        MaskTextBox.TextChanged += (_, _) => _viewModel.MaskIsChanged();
    }

    /// <summary>
    /// These helper pairs turn a named identifier or a counter into an atomic inline by building
    /// the matching mask substring and passing it to TableViewMaskInline.Create.
    /// </summary>
    private static TableViewMaskInline GetFormattedPropertyInline(NamedPropertyIdentifier propertyIdentifier)
    {
        return GetFormattedPropertyInline(propertyIdentifier.Name, propertyIdentifier.FamilyFieldIdInHierarchy);
    }

    private static TableViewMaskInline GetFormattedPropertyInline(string name, FamilyFieldIdInHierarchy familyFieldIdInHierarchy)
    {
        return TableViewMaskInline.Create(PropertyMaskSubstring.Create(name, familyFieldIdInHierarchy));
    }

    private static TableViewMaskInline GetFormattedCounterInline(GroupCounter counter)
    {
        return GetFormattedCounterInline(counter.Name, counter.Id);
    }

    private static TableViewMaskInline GetFormattedCounterInline(string name, InstanceId counterId)
    {
        return TableViewMaskInline.Create(CounterMaskSubstring.Create(name, counterId));
    }

    private static TableViewMaskInline GetFormattedNestedPropertyInline(NamedNestedPropertyIdentifier nestedPropertyIdentifier)
    {
        return GetFormattedNestedPropertyInline(nestedPropertyIdentifier.Name, nestedPropertyIdentifier.NestedFamilyFieldIdentifier);
    }

    private static TableViewMaskInline GetFormattedNestedPropertyInline(string name, NestedFamilyFieldIdInHierarchy nestedFamilyFieldIdInHierarchy)
    {
        return TableViewMaskInline.Create(NestedPropertyMaskSubstring.Create(name, nestedFamilyFieldIdInHierarchy));
    }

    /// <summary>
    /// The OK button closes the dialog as accepted.
    /// </summary>
    private void OnOkClick(object sender, RoutedEventArgs e)
    {
        DialogResult = true;
    }

    /// <inheritdoc/>
    protected override void OnClosing(CancelEventArgs e)
    {
        Guard.ThrowIf.Argument.IsNull(e);

        // This runs before base.OnClosing raises Closing, so the functions window is closed even
        // if a Closing handler then cancels the close.
        _viewModel.CloseFunctionsWindow();

        base.OnClosing(e);
    }
}
