/*
 * Sizes the bind dialog in two stages. The constructor binds the view model, turns list
 * virtualization on only above 300 objects, and caps the opening size at two thirds of the work
 * area, with the tree column at half of that width. Once the window is loaded, its fitted size is
 * frozen: the tree column keeps its measured width, the caps are lifted, minimum sizes are derived
 * from the layout, and the window is pulled back inside the work area.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using Eldeza.Xceed.Wpf.Toolkit.Core.Utilities;

namespace Eldeza.Constructions.ClientCommands.BindToConstruction;

/// <summary>
/// Bootstrap dialog box for binding objects to selected construction.
/// </summary>
public sealed partial class BindToConstructionWindow : Window
{
  private const double OpeningSizeLimitShareOfWorkArea = 2d / 3;
  private const double TreeWidthLimitShareOfWindow = 0.5;
  private const int MaxObjectsCountWithoutVirtualization = 300;

  /// <summary>
  /// A new instance of BindToConstructionWindow.
  /// </summary>
  public BindToConstructionWindow(
    BindToConstructionViewModel viewModel)
  {
    Guard.ThrowIf.Argument.IsNull(viewModel);
    DataContext = viewModel;
    InitializeComponent();
    bool manyObjects = viewModel.Objects.Count > MaxObjectsCountWithoutVirtualization;
    VirtualizingPanel.SetIsVirtualizing(ObjectsList, manyObjects);

    Rect workArea = SystemParameters.WorkArea;
    // With a 1920 × 1040 work area this gives 1280 × about 693 and a tree column of at most 640;
    // Math.Max keeps MaxWidth from falling below MinWidth on small screens.
    MaxWidth = Math.Max(MinWidth, workArea.Width * OpeningSizeLimitShareOfWorkArea);
    MaxHeight = workArea.Height * OpeningSizeLimitShareOfWorkArea;
    TreeColumn.MaxWidth = MaxWidth * TreeWidthLimitShareOfWindow;
  }

  private void OnLoaded(object sender, RoutedEventArgs e)
  {
    // Queued at Loaded priority so the measurements are taken after the pending layout of the
    // sized-to-content window.
    Dispatcher.BeginInvoke(DispatcherPriority.Loaded, KeepFittedSize);
  }

  private void KeepFittedSize()
  {
    SizeToContent = SizeToContent.Manual;

    // Keep the width fitted, instead of growing back to the maximum on a selection change
    TreeColumn.Width = new GridLength(TreeColumn.ActualWidth);
    TreeColumn.ClearValue(ColumnDefinition.MaxWidthProperty);
    MakeRoomForTreeHorizontalScrollBar();
    
    ClearValue(MaxWidthProperty);
    ClearValue(MaxHeightProperty);
    // Only the objects column may shrink below its fitted width.
    MinWidth = Math.Max(MinWidth, ActualWidth - ObjectsColumn.ActualWidth + ObjectsColumn.MinWidth);
    MinHeight = ActualHeight - Panes.ActualHeight + Panes.MinHeight;
    Panes.ClearValue(MinHeightProperty);
    ObjectsList.Padding = new Thickness(0);
    UpdateLayout();
    KeepOnWorkArea();
  }

  private void MakeRoomForTreeHorizontalScrollBar()
  {
    UpdateLayout();
    ScrollViewer? scrollViewer = VisualTreeHelperEx.FindDescendantByType<ScrollViewer>(ConstructionTree);
    if (scrollViewer == null
      || scrollViewer.ComputedHorizontalScrollBarVisibility != Visibility.Visible)
    {
      return;
    }
    Height = Math.Min(
      ActualHeight + SystemParameters.HorizontalScrollBarHeight,
      MaxHeight);
  }

  private void KeepOnWorkArea()
  {
    Rect workArea = SystemParameters.WorkArea;
    if (!workArea.Contains(new Point(Left, Top))) return;

    Left = Math.Max(workArea.Left, Math.Min(Left, workArea.Right - ActualWidth));
    Top = Math.Max(workArea.Top, Math.Min(Top, workArea.Bottom - ActualHeight));
  }
}
