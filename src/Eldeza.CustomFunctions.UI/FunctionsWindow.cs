/*
 * Window code-behind that sets the view model as DataContext before InitializeComponent. When a
 * row is double-clicked, it passes that row's function name to a callback supplied by the caller.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;

using Prisarix.Common.Guard;

namespace Eldeza.CustomFunctions.UI;

public sealed partial class FunctionsWindow
{
	private readonly Action<string> _functionDoubleClickHandler;

	public FunctionsWindow(IConcurrentFunctionsViewModel functionsViewModel, Action<string> functionDoubleClickHandler)
	{
		Guard.ThrowIf.Argument.IsNull(functionsViewModel, nameof(functionsViewModel));
		Guard.ThrowIf.Argument.IsNull(functionDoubleClickHandler, nameof(functionDoubleClickHandler));
		DataContext = functionsViewModel;
		InitializeComponent();
		_functionDoubleClickHandler = functionDoubleClickHandler;
	}

	private void Cell_OnPreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
	{
		// CurrentItem is the row of the current cell; when it is null or not a FunctionInfo, the
		// callback is not invoked.
		if (DataGrid.CurrentItem is not FunctionInfo functionInfo)
		{
			return;
		}

		_functionDoubleClickHandler(functionInfo.Name);
	}
}
