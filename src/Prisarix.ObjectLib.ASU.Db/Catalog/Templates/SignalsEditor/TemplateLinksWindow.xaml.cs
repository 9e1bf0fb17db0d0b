using System.Collections.Immutable;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates.SignalsEditor;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates.SignalsEditor;

/// <summary>
/// The signal links of a template: its tree of modules and connections.
/// </summary>
public sealed partial class TemplateLinksWindow : Window
{
    private readonly TemplateLinksEditor _editor;
    private bool   _showingTree;

    public TemplateLinksWindow(TemplateLinksEditor editor)
    {
        Guard.ThrowIf.Argument.IsNull(editor);

        _editor   = editor;

        InitializeComponent();

        DataContext = editor;

        SignalTree.AllowDragAndDrop = true;
        SignalTree.DragsSelectedRows = true;

        // The drop runs after the drag event returns, so the tree is not rebuilt while it is still
        // handling the drag.
        SignalTree.DragAndDrop += (_, e) => Dispatcher.BeginInvoke(new Action(() => editor.Drop(e.DragedItem, e.TargetItem)));
        SignalTree.DragOverItem += (_, e) => e.CanDrop = editor.CanDrop(e.DraggedItems, e.TargetItem);

        editor.PropertyChanged += OnEditorPropertyChanged;

        // Unhooking on close keeps the editor from holding this window alive and refreshing a
        // closed tree.
        Closed += (_, _) => editor.PropertyChanged -= OnEditorPropertyChanged;

        ShowTree();
    }

    private void OnEditorPropertyChanged(object? i, PropertyChangedEventArgs e)
    {
        if (e.PropertyName is nameof(TemplateLinksEditor.Roots)) ShowTree();

        // The menu asks, when it opens, whether its entries can act; this keeps that answer true.
        CommandManager.InvalidateRequerySuggested();
    }

    /// <summary>Shows the model's tree again, keeping the expanded rows and selecting the model's row.</summary>
    private void ShowTree()
    {
        // While set, selection changes raised by rebuilding the tree are not sent to the editor.
        _showingTree = true;
        try
        {
            // Expanded rows are read before the items are replaced, since setting ItemsSource
            // drops that state.
            var toggled = Rows.KeyedRows.Toggled(SignalTree.Nodes);

            SignalTree.ItemsSource = _editor.Roots.ToList();
            Rows.KeyedRows.Expand(SignalTree.Nodes, toggled);

            var key     = _editor.KeyToSelect;

            if (key is not null && Rows.KeyedRows.Find(_editor.Roots, key.Value) is { } found)
                SignalTree.SelectItem(found);
        }
        finally
        {
            _showingTree = false;
        }

        // The editor hears the final selection once, after the rebuild, whether or not its key was
        // found.
        _editor.Select(SignalTree.SelectedItems.ToImmutableArray());
    }

    /// <summary>A selection the window made itself is not echoed back to the model.</summary>
    private void OnTreeSelectionChanged(object? e, EventArgs __)
    {
        if (!_showingTree)
            _editor.Select(SignalTree.SelectedItems.ToImmutableArray());
    }

    private void OnOk(object? _, RoutedEventArgs __) => DialogResult = true;
}
