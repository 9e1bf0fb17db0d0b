/*
 * Window for editing post-summation parameters as a mask. It wires the mask box to the view model
 * the same way as the reflection mask window: text edits go to MaskIsChanged, and MaskChanged
 * triggers splitting and SaveMask. Its insert sources are functions, counters and the Add Sum
 * button.
 */
using System.ComponentModel;
using System.Windows;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.TableView.Visualization.Substrings;
using Eldeza.TableView.Visualization.ViewModels;
using Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.TableView.Visualization;

public sealed partial class TableViewSummationParametersWindow : Window
{
    private readonly ITableViewPostSummationParametersViewModel _viewModel;

    public TableViewSummationParametersWindow(
        ITableViewPostSummationParametersViewModel viewModel,
        IExpressionParagraphConverter<IMaskSubstring> expressionParagraphConverter,
        IReadOnlyList<IAtomicInlineDtoConverter> serializers)
    {
        Guard.ThrowIf.Argument.IsNull(expressionParagraphConverter);
        Guard.ThrowIf.Argument.IsNull(serializers);
        Guard.ThrowIf.Argument.IsNull(viewModel);

        _viewModel = viewModel;

        InitializeComponent();
        DataContext = viewModel;
        MaskTextBox.ResetSerializers(serializers.ToReadOnly(), new MaskStateProvider(_viewModel));

        viewModel.FunctionAdded += (_, text) => MaskTextBox.Insert(text);

        // Counter inlines are built here directly from the counter's name and id.
        _viewModel.CountersViewModel.CounterSelected += (_, counter) =>
            MaskTextBox.Insert(TableViewMaskInline.Create(CounterMaskSubstring.Create(counter.Name, counter.Id)));

        viewModel.MaskChanged += (_, _) =>
        {
            var substrings = expressionParagraphConverter.SplitParagraphsToExpressionSubstrings(MaskTextBox.Paragraphs, out var anyInvalidSubstringIsMet);
            viewModel.SaveMask(substrings, anyInvalidSubstringIsMet);
        };

        // The saved substrings are loaded before TextChanged is subscribed, so the initial content
        // is not reported as an edit.
        MaskTextBox.Reset(expressionParagraphConverter.ExpressionToInlines(_viewModel.MaskSubstrings));
        MaskTextBox.TextChanged += (_, _) => viewModel.MaskIsChanged();
    }

    private void AddSumButton_OnClick(object sender, RoutedEventArgs e)
    {
        // The sum inline uses the view model's SummationKind as it is at the moment of the click.
        MaskTextBox.Insert(TableViewMaskInline.Create(SumMaskSubstring.Create(_viewModel.SummationKind)));

        // The change is reported to the view model explicitly, right after the insert.
        _viewModel.MaskIsChanged();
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

        // This runs before base.OnClosing raises Closing, so the functions window is closed
        // whether or not a handler later cancels the close.
        _viewModel.CloseFunctionsWindow();

        base.OnClosing(e);
    }
}
