using System;
using System.Windows;
using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
using Eldeza.DwgViewLayoutTemplate.Visualization.ViewModel;
using Eldeza.Editor.Basic.Events;
using Eldeza.EventBroker;
using Eldeza.FamiliesExplorer;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.View;

/// <summary>
/// The view template editor's window. While it is open, the family facades loaded with the template are the ones the
/// editor's family lists show; the layout given is selected first.
/// </summary>
public sealed partial class EditDwgViewTemplateWindow : Window
{
    private readonly IConcurrentActualFamilyFacadesDataHolder _facadesDataHolder;
    private readonly IConcurrentEditDwgViewTemplateViewModel _viewModel;

    /// <param name="undoStackSize">How many edits the editor could undo; the editor keeps no undo history of its own.</param>
    /// <param name="viewTemplateWithFamilyFacadesData">The facade data loaded with the template; null keeps the
    /// holder's own.</param>
    public EditDwgViewTemplateWindow(IConcurrentActualFamilyFacadesDataHolder facadesDataHolder,
        IConcurrentEditDwgViewTemplateViewModel viewModel,
        int undoStackSize,
        ProductInstanceId? selectedLayoutId,
        IConcurrentEventPublisher eventPublisher,
        DwgViewTemplateWithFamilyFacadeDatas? viewTemplateWithFamilyFacadesData)
    {
        Guard.ThrowIf.Argument.IsNull(facadesDataHolder);
        Guard.ThrowIf.Argument.IsNull(viewModel);
        Guard.ThrowIf.Argument.IsNull(eventPublisher);

        _facadesDataHolder = facadesDataHolder;
        _viewModel = viewModel;

        InitializeComponent();
        DataContext = viewModel;

        if (viewTemplateWithFamilyFacadesData is not null)
        {
            facadesDataHolder.SetData(new ActualFamilyFacadesData(viewTemplateWithFamilyFacadesData.FamilyFacadeDatas));
            Closed += OnClosed;
        }

        if (selectedLayoutId is { } layoutId && layoutId != ProductInstanceId.Empty)
        {
            viewModel.SelectLayout(layoutId);
        }
    }

    private void OnClosed(object? sender, EventArgs e)
    {
        _facadesDataHolder.ResetData();
    }

    private void TemplateTree_OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
        _viewModel.SelectedTreeItem = e.NewValue as IDwgViewTemplateTreeItem;
    }
}
