/*
 * Code-behind for a WPF dialog that edits a mask through a view model and a text box that holds
 * atomic inlines. The constructor fills the box from the view model's current substrings via the
 * paragraph converter, then subscribes to one box event and four view-model events; OnClosed
 * removes each of those subscriptions. Data flows both ways: a text edit only tells the view model
 * that something changed, and when the view model asks for an update, the window converts the
 * box's paragraphs back into substrings with an invalid flag. Dependency and function insertions
 * and the functions list window are driven by view-model events.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Eldeza.CustomFunctions.UI;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.ExpressionEditor.Visualization.View;
using Eldeza.WPF.Controls;
using Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common;
using Prisarix.Common.Guard;
using System.Collections.Generic;
using Eldeza.Clipboard;


namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing;

internal sealed partial class IfcMaskWindow: Window {

    private readonly IIfcMaskEditorViewModel _viewModel;
    private readonly IExpressionParagraphConverter<IIfcMaskSubstring> _paragraphConverter;
    private readonly IConcurrentFunctionsViewModel _functionsViewModel;
    /// <summary>
    /// At most one functions window is open at a time. The field is null when none is open and is
    /// cleared again by that window's Closed handler.
    /// </summary>
    private FunctionsWindow? _functionsWindow;

    public IfcMaskWindow(
        IIfcMaskEditorViewModel viewModel,
        IExpressionParagraphConverter<IIfcMaskSubstring> paragraphConverter,
        IReadOnlyList<IAtomicInlineDtoConverter> serializers,
        IConcurrentFunctionsViewModel functionsViewModel,
        IEnumerable<IDoubleClickCommandProvider> dependencies,
        ISerializationContext serializationContext,
        IfcMaskWindowPresentation presentation) {

        ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));
        ThrowIf.Argument.IsNull(paragraphConverter, nameof(paragraphConverter));
        ThrowIf.Argument.IsNull(serializers, nameof(serializers));
        ThrowIf.Argument.IsNull(functionsViewModel, nameof(functionsViewModel));
        ThrowIf.Argument.IsNull(dependencies, nameof(dependencies));
        ThrowIf.Argument.IsNull(serializationContext, nameof(serializationContext));
        ThrowIf.Argument.IsNull(presentation, nameof(presentation));

        Presentation = presentation;
        _viewModel = viewModel;
        _paragraphConverter = paragraphConverter;
        _functionsViewModel = functionsViewModel;
        // InitializeComponent creates MaskTextBox and DependenciesControl, so it must run before
        // the lines below use them.
        InitializeComponent();
        DataContext = viewModel;
        DependenciesControl.ItemsSource = (System.Collections.IEnumerable)dependencies;
        // The box is loaded before TextChanged is subscribed on the next lines, so any change
        // event raised while loading never reaches the view model as an edit.
        MaskTextBox.Reset(paragraphConverter.ExpressionToInlines(viewModel.MaskSubstrings.AsEnumerable()));
        MaskTextBox.ResetSerializers(serializers.ToReadOnly(), serializationContext);
        MaskTextBox.TextChanged += OnMaskTextChanged;
        _viewModel.MaskUpdateRequested += OnMaskUpdateRequested;
        _viewModel.DependencyInserted += OnDependencyInserted;
        _viewModel.FunctionInserted += OnFunctionInserted;
        _viewModel.FunctionsListRequested += OnFunctionsListRequested;

    }

    public IfcMaskWindowPresentation Presentation { get; }

    /// <summary>
    /// This only signals the change. The box content is converted later, in OnMaskUpdateRequested,
    /// when the view model asks for it.
    /// </summary>
    private void OnMaskTextChanged(object? sender, EventArgs e) {
        _viewModel.MaskIsChanged();
    }

    private void OnMaskUpdateRequested(object? sender, EventArgs e) {
        // The box's current paragraphs are split into mask substrings. The converter also reports
        // whether any piece was invalid, and that flag is passed on so the view model can judge
        // validity.
        var newMask = _paragraphConverter.SplitParagraphsToExpressionSubstrings(
            MaskTextBox.Paragraphs,
            out bool anyInvalidSubstringIsMet);
        _viewModel.UpdateMask(newMask, anyInvalidSubstringIsMet);
    }

    private void OnDependencyInserted(object? sender, IfcMaskDependencySubstring substring) {
        MaskTextBox.Insert(new IfcMaskInline(substring));
    }

    private void OnFunctionInserted(object? sender, String text) {
        MaskTextBox.Insert(text);
    }

    private void OnFunctionsListRequested(object? sender, EventArgs e) {
        // A repeated request brings the existing window to the front instead of opening a second
        // one.
        if (_functionsWindow is not null) {
            _functionsWindow.Activate();
        } else {
            // The view model's InsertFunction is the callback for picked functions. That method
            // then raises FunctionInserted, which puts the text into the box. Making this window
            // the owner lets the functions window open centred over the editor.
            _functionsWindow = new FunctionsWindow(_functionsViewModel, _viewModel.InsertFunction) {
                Owner = this,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
            };
            // The window subscribes to Closed so the field is reset when the user closes the
            // functions window, and a later request creates a fresh one.
            _functionsWindow.Closed += OnFunctionsWindowClosed;
            _functionsWindow.Show();
        }
    }

    /// <summary>
    /// The handler detaches itself and drops the reference, so the closed window is not reused or
    /// kept alive by this field.
    /// </summary>
    private void OnFunctionsWindowClosed(object? sender, EventArgs e) {
        if (_functionsWindow is not null) {
            _functionsWindow.Closed -= OnFunctionsWindowClosed;
            _functionsWindow = null;
        }
    }

    /// <summary>
    /// An invalid mask leaves the editor open. Setting DialogResult on a window shown with
    /// ShowDialog closes it and returns true to the caller.
    /// </summary>
    private void OnSaveRequested(object? sender, EventArgs e) {
        if (_viewModel.IsMaskValid) {
            DialogResult = true;
        }
    }

    /// <summary>
    /// Closing the functions window here triggers OnFunctionsWindowClosed, which clears the field.
    /// Removing the view-model handlers stops its events from calling into, and keeping a reference
    /// to, this closed window.
    /// </summary>
    protected override void OnClosed(EventArgs e) {
        ThrowIf.Argument.IsNull(e, nameof(e));

        _functionsWindow?.Close();
        MaskTextBox.TextChanged -= OnMaskTextChanged;
        _viewModel.MaskUpdateRequested -= OnMaskUpdateRequested;
        _viewModel.DependencyInserted -= OnDependencyInserted;
        _viewModel.FunctionInserted -= OnFunctionInserted;
        _viewModel.FunctionsListRequested -= OnFunctionsListRequested;
        base.OnClosed(e);
    }

}
