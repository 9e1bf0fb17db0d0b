using System;
using System.ComponentModel;
using System.Windows.Input;

using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing
{
	/// <summary>
	/// The IFC mask editor window's view model: the mask being edited, its check, and the requests the
	/// window answers (rebuild the mask from its text, insert a dependency or a function, show the
	/// functions list).
	/// </summary>
	internal interface IIfcMaskEditorViewModel : INotifyPropertyChanged, IDataErrorInfo
	{
		/// <summary>
		/// The mask's expression and the dependencies its placeholders refer to.
		/// </summary>
		IfcMaskEditorContext CurrentContext { get; }

		/// <summary>
		/// The pieces the current mask is shown as.
		/// </summary>
		ConstantList<IIfcMaskSubstring> MaskSubstrings { get; }

		/// <summary>
		/// Whether the last check found the mask valid.
		/// </summary>
		bool IsMaskValid { get; }

		/// <summary>
		/// Whether the mask may be edited.
		/// </summary>
		bool IsEditingSupported { get; }

		/// <summary>
		/// Adds a dependency to the mask.
		/// </summary>
		ICommand AddDependencyCommand { get; }

		/// <summary>
		/// Removes a dependency from the mask.
		/// </summary>
		ICommand RemoveDependencyCommand { get; }

		/// <summary>
		/// Checks the mask.
		/// </summary>
		ICommand CheckMaskCommand { get; }

		/// <summary>
		/// Shows the list of functions a mask may call.
		/// </summary>
		ICommand ShowFunctionsListCommand { get; }

		/// <summary>
		/// Asks the window to hand the mask's current pieces to <see cref="UpdateMask"/>.
		/// </summary>
		event EventHandler MaskUpdateRequested;

		/// <summary>
		/// A dependency to insert into the mask's text.
		/// </summary>
		event EventHandler<IfcMaskDependencySubstring> DependencyInserted;

		/// <summary>
		/// A function call to insert into the mask's text.
		/// </summary>
		event EventHandler<string> FunctionInserted;

		/// <summary>
		/// Asks the window to show the functions list.
		/// </summary>
		event EventHandler FunctionsListRequested;

		/// <summary>
		/// Rebuilds the mask from the pieces of its text.
		/// </summary>
		void UpdateMask(ConstantList<IIfcMaskSubstring> substrings, bool invalidSubstringsAreMet);

		/// <summary>
		/// Tells that the mask's text has changed.
		/// </summary>
		void MaskIsChanged();

		/// <summary>
		/// Inserts a call of the function into the mask's text.
		/// </summary>
		void InsertFunction(string functionName);
	}
}
