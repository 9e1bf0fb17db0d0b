/*
 * Hosts a TemplateLinksEditor in a window and keeps its tree and the editor in step both ways. The
 * constructor binds the editor as DataContext, hands drag-over checks and drops in the tree to the
 * editor, and listens to the editor's PropertyChanged until the window closes. When the editor's
 * Roots change, ShowTree rebuilds the tree, keeps its toggled nodes and selects the row the editor
 * asks for. User selection changes go back through Select, but those caused by a rebuild are held
 * back by a flag.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ASU.Db.SignalsEditor
{
  /// <summary>
  /// Window of the template editor that links the signals.
  /// </summary>
  public sealed partial class TemplateLinksWindow : Window
  {
    private readonly TemplateLinksEditor _editor;
    /// <summary>
    /// Set while ShowTree replaces the tree's items, so the selection handler ignores the changes
    /// the rebuild causes in between.
    /// </summary>
    private bool _showingTree;

    /// <summary>
    /// Initializes a window over the given editor.
    /// </summary>
    public TemplateLinksWindow(TemplateLinksEditor editor)
    {
      Guard.ThrowIf.Argument.IsNull(editor, nameof(editor));

      _editor = editor;
      InitializeComponent();
      // Clamps the width from the XAML so the window is never wider than the screen work area.
      Width = Math.Min(Width, SystemParameters.WorkArea.Width);
      DataContext = editor;
      SignalTree.AllowDragAndDrop = true;
      SignalTree.DragsSelectedRows = true;
      // The drop is queued on the dispatcher, so the editor runs it after the tree's drag-and-drop
      // handler has returned.
      SignalTree.DragAndDrop += (_, e) => Dispatcher.BeginInvoke(new Action(
        () => editor.Drop(e.DragedItem, e.TargetItem)));
      SignalTree.DragOverItem += (_, e) =>
        e.CanDrop = editor.CanDrop(e.DraggedItems, e.TargetItem);
      editor.PropertyChanged += OnEditorPropertyChanged;
      // Unsubscribing on close stops the editor from calling ShowTree on a window that is gone.
      Closed += (_, _) => editor.PropertyChanged -= OnEditorPropertyChanged;
      ShowTree();
    }

    private void OnEditorPropertyChanged(object? i, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == nameof(TemplateLinksEditor.Roots))
        ShowTree();
      // Any editor change can alter which commands may run, so WPF is asked to re-query
      // CanExecute.
      System.Windows.Input.CommandManager.InvalidateRequerySuggested();
    }

    private void ShowTree()
    {
      _showingTree = true;
      try
      {
        // The toggled state is read by row key before the items are replaced, then applied to the
        // new nodes by key.
        var toggled = Rows.KeyedRows.Toggled<TemplateRowKey>(SignalTree.Nodes);

        SignalTree.ItemsSource = _editor.Roots.ToList<IItem>();
        Rows.KeyedRows.Expand(SignalTree.Nodes, toggled);
        // A row is selected only if the editor names a key and a row with that key exists under
        // the new roots.
        if (_editor.KeyToSelect is { } key)
          if (Rows.KeyedRows.Find(_editor.Roots, key) is { } start)
            SignalTree.SelectItem(start);
      }
      finally
      {
        _showingTree = false;
      }
      // Runs after the flag is cleared, so the editor gets one Select call with the final
      // selection.
      _editor.Select(System.Collections.Immutable.ImmutableArray.ToImmutableArray(SignalTree.SelectedItems));
    }

    private void OnTreeSelectionChanged(object e, EventArgs _)
    {
      if (_showingTree)
        return;
      _editor.Select(ImmutableArray.ToImmutableArray(SignalTree.SelectedItems));
    }

    private void OnOk(object e, RoutedEventArgs _) => DialogResult = true;
  }
}
