/*
 * A WPF user control that exposes a tree, its item source, context menu provider, property grid
 * view model, filter text, search panel visibility, a buttons area and two message strings as
 * dependency properties for the hosting view to bind. On Loaded it finds its parent window, copies
 * that window's DataContext onto itself and subscribes to the window's ContentRendered so the
 * selected tree item is scrolled into view. On Unloaded it detaches that handler and forgets the
 * window. OnLoaded calls OnUnloaded first, so a control loaded again never leaves a handler on an
 * earlier window.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using Eldeza.PropertyPage.Gui.PropertyGrid;
using Eldeza.WPF.Controls.MultiSelectTreeView;

namespace Eldeza.TemplateConfigurationTreeView;

public sealed partial class EditTemplateConfigurationTreeControl : UserControl
{
    #region Dependency properties

    /// <summary>
    /// Most of these properties default to null; only SearchPanelVisibility, DataLoaded and the two
    /// message strings have non-null defaults.
    /// </summary>
    public static readonly DependencyProperty TreeItemsSourceProperty = DependencyProperty.Register(
        nameof(TreeItemsSource),
        typeof(IEnumerable),
        typeof(EditTemplateConfigurationTreeControl),
        new FrameworkPropertyMetadata(default(IEnumerable))
    );

    public static readonly DependencyProperty ContextMenuProviderProperty = DependencyProperty.Register(
        nameof(ContextMenuProvider),
        typeof(IContextMenuProvider),
        typeof(EditTemplateConfigurationTreeControl),
        new FrameworkPropertyMetadata(default(IContextMenuProvider))
    );

    public static readonly DependencyProperty PropertyGridViewModelProperty = DependencyProperty.Register(
        nameof(PropertyGridViewModel),
        typeof(IConcurrentPropertyGridViewModel),
        typeof(EditTemplateConfigurationTreeControl),
        new FrameworkPropertyMetadata(default(IConcurrentPropertyGridViewModel))
    );

    /// <summary>
    /// Defaults to Visible, so the search panel shows unless the host sets Collapsed or Hidden.
    /// </summary>
    public static readonly DependencyProperty SearchPanelVisibilityProperty = DependencyProperty.Register(
        nameof(SearchPanelVisibility),
        typeof(Visibility),
        typeof(EditTemplateConfigurationTreeControl),
        new FrameworkPropertyMetadata(Visibility.Visible)
    );

    public static readonly DependencyProperty SelectedTreeItemProperty = DependencyProperty.Register(
        nameof(SelectedTreeItem),
        typeof(ITemplateConfigurationTreeViewItem),
        typeof(EditTemplateConfigurationTreeControl),
        new FrameworkPropertyMetadata(default(ITemplateConfigurationTreeViewItem))
    );

    public static readonly DependencyProperty TreeItemFilterProperty = DependencyProperty.Register(
        nameof(TreeItemFilter),
        typeof(string),
        typeof(EditTemplateConfigurationTreeControl),
        new FrameworkPropertyMetadata(default(string))
    );

    public static readonly DependencyProperty ButtonsPanelProperty = DependencyProperty.Register(
        nameof(ButtonsPanel),
        typeof(object),
        typeof(EditTemplateConfigurationTreeControl),
        new FrameworkPropertyMetadata(default(object))
    );

    /// <summary>
    /// Defaults to true, so an unset DataLoaded reads as loaded rather than as the bool default of
    /// false.
    /// </summary>
    public static readonly DependencyProperty DataLoadedProperty = DependencyProperty.Register(
        nameof(DataLoaded),
        typeof(bool),
        typeof(EditTemplateConfigurationTreeControl),
        new FrameworkPropertyMetadata(true)
    );

    /// <summary>
    /// Defaults to string.Empty rather than null, which matches the setter below that refuses null.
    /// </summary>
    public static readonly DependencyProperty SaveChangesQuestionProperty = DependencyProperty.Register(
        nameof(SaveChangesQuestion),
        typeof(string),
        typeof(EditTemplateConfigurationTreeControl),
        new FrameworkPropertyMetadata(string.Empty)
    );

    public static readonly DependencyProperty ErrorWithoutChangesMessageProperty = DependencyProperty.Register(
        nameof(ErrorWithoutChangesMessage),
        typeof(string),
        typeof(EditTemplateConfigurationTreeControl),
        new FrameworkPropertyMetadata(string.Empty)
    );

    #endregion

    /// <summary>
    /// Window whose ContentRendered currently has BringIntoViewSelectedItem attached, or null when
    /// no handler is attached; OnUnloaded reads it to know what to detach.
    /// </summary>
    private Window? _parentWindow;

    public EditTemplateConfigurationTreeControl()
    {
        InitializeComponent();
        // Loaded and Unloaded can each fire more than once in the control's lifetime, for example
        // when it is removed from and re-added to the visual tree, so the handlers are written to
        // run repeatedly.
        Loaded += OnLoaded;
        Unloaded += OnUnloaded;
    }

    /// <summary>
    /// The DataContext is copied from the parent window, so bindings inside this control resolve
    /// against the window's view model and not an inherited one.
    /// </summary>
    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        var parentWindow = Window.GetWindow(this);
        // Window.GetWindow returns null when the control is not inside a Window, and the rest of
        // this method needs a window to read from and subscribe to.
        Guard.ThrowIf.Variable.IsNull(parentWindow, nameof(parentWindow));
        // Detaching first keeps at most one subscription alive: if Loaded fires twice without an
        // Unloaded between, the second call removes the handler from the first window before
        // adding a new one.
        OnUnloaded(sender, e);
        _parentWindow = parentWindow;

        // Scrolling waits for ContentRendered because the tree containers are not yet generated at
        // Loaded, so the selected item would have nothing to bring into view.
        parentWindow.ContentRendered += BringIntoViewSelectedItem;
        // A local value overrides the inherited DataContext, but it is a one-time copy: if the
        // window's DataContext is replaced later, this control keeps the old one until it is
        // loaded again.
        DataContext = parentWindow.DataContext;
    }

    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
        if (_parentWindow is not null)
        {
            // Removing the handler stops the window from keeping this control reachable through
            // its ContentRendered event after the control leaves the tree.
            _parentWindow.ContentRendered -= BringIntoViewSelectedItem;
            _parentWindow = null;
        }
    }

    /// <summary>
    /// Runs on every ContentRendered of the window; nothing is scrolled when no item is selected.
    /// </summary>
    private void BringIntoViewSelectedItem(object sender, EventArgs eventArgs)
    {
        if (SelectedTreeItem is not null)
        {
            TreeView.BringIntoView(SelectedTreeItem);
        }
    }

    #region Dependency properties accessors

    public IEnumerable TreeItemsSource
    {
        get => (IEnumerable)GetValue(TreeItemsSourceProperty);
        set => SetValue(TreeItemsSourceProperty, value);
    }

    public IContextMenuProvider ContextMenuProvider
    {
        get => (IContextMenuProvider)GetValue(ContextMenuProviderProperty);
        set => SetValue(ContextMenuProviderProperty, value);
    }

    public IConcurrentPropertyGridViewModel PropertyGridViewModel
    {
        get => (IConcurrentPropertyGridViewModel)GetValue(PropertyGridViewModelProperty);
        set => SetValue(PropertyGridViewModelProperty, value);
    }

    public Visibility SearchPanelVisibility
    {
        get => (Visibility)GetValue(SearchPanelVisibilityProperty);
        set => SetValue(SearchPanelVisibilityProperty, value);
    }

    public ITemplateConfigurationTreeViewItem SelectedTreeItem
    {
        // Returns null when nothing is selected, which BringIntoViewSelectedItem checks for.
        get => (ITemplateConfigurationTreeViewItem)GetValue(SelectedTreeItemProperty);
        set => SetValue(SelectedTreeItemProperty, value);
    }

    public string TreeItemFilter
    {
        get => (string)GetValue(TreeItemFilterProperty);
        set => SetValue(TreeItemFilterProperty, value);
    }

    public object ButtonsPanel
    {
        // No cast is needed because the property is registered as object, so any content,
        // including null, is accepted.
        get => GetValue(ButtonsPanelProperty);
        set => SetValue(ButtonsPanelProperty, value);
    }

    public bool DataLoaded
    {
        get => (bool)GetValue(DataLoadedProperty);
        set => SetValue(DataLoadedProperty, value);
    }

    /// <summary>
    /// Null is rejected here, but the empty default is kept when the property is never set.
    /// </summary>
    public string SaveChangesQuestion
    {
        get => (string)GetValue(SaveChangesQuestionProperty);
        set
        {
            // The check runs only through this CLR setter; XAML bindings and direct SetValue calls
            // write the dependency property without going through it.
            Guard.ThrowIf.Argument.IsNull(value);
            SetValue(SaveChangesQuestionProperty, value);
        }
    }

    public string ErrorWithoutChangesMessage
    {
        get => (string)GetValue(ErrorWithoutChangesMessageProperty);
        set
        {
            // Same rule as SaveChangesQuestion: the wrapper refuses null, while the registered
            // default stays string.Empty.
            Guard.ThrowIf.Argument.IsNull(value);
            SetValue(ErrorWithoutChangesMessageProperty, value);
        }
    }

    #endregion
}
