/*
 * Hosts the import mask editor dialog. The constructor binds the view model, fills the mask text
 * box from the view model's substrings and subscribes to events in both directions. The view model
 * asks the window to read the edited text back, or to insert a dependency or function text. The
 * window in turn reports each text change. At most one functions window is kept open as a child,
 * and OnClosed removes every subscription the constructor made.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Eldeza.Core.Wpf;
using Eldeza.CustomFunctions.UI;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.IfcMapping.Visualization.Implementation.ImportMaskEditing
{
	internal sealed partial class IfcImportMaskWindow : Window
	{
		private readonly IIfcImportMaskEditorViewModel _viewModel;
		private readonly IExpressionParagraphConverter<IIfcImportMaskSubstring> _paragraphConverter;
		private readonly IConcurrentFunctionsViewModel _functionsViewModel;
		/// <summary>
		/// This field is null whenever no functions window is open; OnFunctionsListRequested and
		/// OnFunctionsWindowClosed maintain it.
		/// </summary>
		private FunctionsWindow? _functionsWindow;

		public IfcImportMaskWindow(
			IIfcImportMaskEditorViewModel viewModel, 
			IExpressionParagraphConverter<IIfcImportMaskSubstring> paragraphConverter,
			IReadOnlyList<IAtomicInlineDtoConverter> serializers,
			IConcurrentFunctionsViewModel functionsViewModel)
		{
			Guard.ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));
			Guard.ThrowIf.Argument.IsNull(paragraphConverter, nameof(paragraphConverter));
			Guard.ThrowIf.Argument.IsNull(serializers, nameof(serializers));
			Guard.ThrowIf.Argument.IsNull(functionsViewModel, nameof(functionsViewModel));

			_viewModel = viewModel;
			_paragraphConverter = paragraphConverter;
			_functionsViewModel = functionsViewModel;

			InitializeComponent();

			DataContext = viewModel;

			DependenciesControl.ItemsSource = viewModel.Dependencies.AsEnumerable();

			// The editor starts from the view model's current substrings, converted into text box
			// inlines.
			MaskTextBox.Reset(
				paragraphConverter.ExpressionToInlines(viewModel.MaskSubstrings.AsEnumerable()));

			MaskTextBox.ResetSerializers(ReadOnlyListStatic.ToReadOnly(serializers),
				new Serialization.IfcImportMaskStateProvider(viewModel));

			// Each subscription here has a matching unsubscription in OnClosed; both lists must
			// stay in step, or the view model keeps this closed window alive.
			MaskTextBox.TextChanged += OnMaskTextChanged;

			_viewModel.MaskUpdateRequested += OnMaskUpdateRequested;

			_viewModel.DependencyInserted += OnDependencyInserted;

			_viewModel.FunctionInserted += OnFunctionInserted;

			_viewModel.FunctionsListRequested += OnFunctionsListRequested;
		}

		private void OnMaskTextChanged(object? sender, EventArgs e)
		{
			_viewModel.MaskIsChanged();
		}

		private void OnMaskUpdateRequested(object? sender, EventArgs e)
		{
			// The text is parsed back into substrings only on request, and the error flag from
			// parsing is passed through to the view model unchanged.
			ConstantList<IIfcImportMaskSubstring> substrings = 
				_paragraphConverter.SplitParagraphsToExpressionSubstrings(
					MaskTextBox.Paragraphs,
					out var hasErrors);

			_viewModel.UpdateMask(substrings, hasErrors);
		}

		private void OnDependencyInserted(
			object? sender,
			IfcImportMaskDependencySubstring substring)
		{
			// A dependency is inserted as a single inline element, whereas a function is inserted
			// as plain text.
			MaskTextBox.Insert(new IfcImportMaskInline(substring));
		}

		private void OnFunctionInserted(object? sender, string text) 
		{
			MaskTextBox.Insert(text);
		}

		private void OnFunctionsListRequested(object? sender, EventArgs e)
		{
			// A second request brings the existing functions window to the front instead of
			// opening another one.
			if (!(_functionsWindow is null))
			{
				_functionsWindow.Activate();

				return;
			}

			// The child window sends chosen functions to the view model's InsertFunction, and the
			// view model then raises FunctionInserted back to this window.
			_functionsWindow = new FunctionsWindow(_functionsViewModel, _viewModel.InsertFunction)
			{
				Owner = this,
				WindowStartupLocation = WindowStartupLocation.CenterOwner
			};

			_functionsWindow.Closed += OnFunctionsWindowClosed;

			_functionsWindow.Show();
		}

		private void OnFunctionsWindowClosed(object? sender, EventArgs e)
		{
			if (!(_functionsWindow is null))
			{
				// Clearing the field lets the next request create a fresh window.
				_functionsWindow.Closed -= OnFunctionsWindowClosed;

				_functionsWindow = null;
			}
		}

		protected override void OnClosed(EventArgs e)
		{
			Guard.ThrowIf.Argument.IsNull(e, nameof(e));

			// The child window is closed first, so it does not outlive its owner.
			_functionsWindow?.Close();

			MaskTextBox.TextChanged -= OnMaskTextChanged;

			_viewModel.MaskUpdateRequested -= OnMaskUpdateRequested;

			_viewModel.DependencyInserted -= OnDependencyInserted;

			_viewModel.FunctionInserted -= OnFunctionInserted;

			_viewModel.FunctionsListRequested -= OnFunctionsListRequested;

			base.OnClosed(e);
		}

		private void OnSaveRequested(object? sender, EventArgs e)
		{
			// An invalid mask leaves DialogResult unset, so the dialog stays open.
			if (_viewModel.IsMaskValid)
			{
				this.DialogResult = true;
			}
		}
	}
}
