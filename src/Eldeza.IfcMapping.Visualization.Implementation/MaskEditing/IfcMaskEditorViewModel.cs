/*
 * Base view model for the mask editor. It keeps the original context and a CurrentContext rebuilt
 * from the editor's substrings, and tracks whether the mask changed since the last check. Results
 * are exposed through IsMaskValid and Error, which the indexer returns for every column. Editing
 * works only when the mask has exactly one dependency; otherwise each action does nothing and
 * Error holds the unsupported message. CheckMaskCommand first asks the view for a final UpdateMask
 * through MaskUpdateRequested, then validates through the subclass's GetValidationError.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;

using Eldeza.Windows.Input;

using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing
{
	internal abstract class IfcMaskEditorViewModel : IIfcMaskEditorViewModel
	{
		protected IfcMaskEditorViewModel(IfcMaskEditorContext context, string invalidDependencyError, string unsupportedDependenciesError)
		{
			Guard.ThrowIf.Argument.IsNull(context, nameof(context));
			Guard.ThrowIf.Argument.IsNull(invalidDependencyError, nameof(invalidDependencyError));
			Guard.ThrowIf.Argument.IsNull(unsupportedDependenciesError, nameof(unsupportedDependenciesError));

			_context = context;
			_converter = new ConcurrentIfcMaskRepresentationConverter();
			_invalidDependencyError = invalidDependencyError;

			// With zero or several dependencies the editor stays read-only; later code reads
			// _context.Dependencies[0] only behind this flag.
			IsEditingSupported = context.Dependencies.Count == 1;
			CurrentContext = context;
			// Adding and removing dependencies are never enabled: both commands can never execute
			// and their actions do nothing.
			AddDependencyCommand = new RelayCommand(static param => false, static param => { });
			RemoveDependencyCommand = new RelayCommand(static param => false, static param => { });
			// A check is possible only after a change; CheckMask clears the flag, so the next
			// check waits for a new edit.
			CheckMaskCommand = new RelayCommand(param => IsEditingSupported && _maskIsChanged, param => CheckMask());
			ShowFunctionsListCommand = new RelayCommand(param => IsEditingSupported, param => ShowFunctionsList());

			if (!IsEditingSupported)
				Error = unsupportedDependenciesError;
		}

		public IfcMaskEditorContext CurrentContext { get; private set; }

		/// <summary>
		/// Recomputed from CurrentContext on every read, so each access builds a new list.
		/// </summary>
		public ConstantList<IIfcMaskSubstring> MaskSubstrings => _converter.SplitToSubstrings(CurrentContext);

		public bool IsMaskValid
		{
			get => _isMaskValid;

			private set
			{
				_isMaskValid = value;
				OnPropertyChanged();
			}
		}

		public bool IsEditingSupported { get; }

		public string Error
		{
			get => _error;

			private set
			{
				_error = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Every column reports the same single error.
		/// </summary>
		public string this[string columnName] => Error;

		public ICommand AddDependencyCommand { get; }

		public ICommand RemoveDependencyCommand { get; }

		public ICommand CheckMaskCommand { get; }

		public ICommand ShowFunctionsListCommand { get; }

		public event PropertyChangedEventHandler PropertyChanged;

		public event EventHandler MaskUpdateRequested;

		public event EventHandler<IfcMaskDependencySubstring> DependencyInserted;

		public event EventHandler<string> FunctionInserted;

		public event EventHandler FunctionsListRequested;

		public void UpdateMask(ConstantList<IIfcMaskSubstring> substrings, bool invalidSubstringsAreMet)
		{
			Guard.ThrowIf.Argument.IsStructNotInitialized(substrings.IsValid, nameof(substrings));

			if (!IsEditingSupported)
				return;

			// The mask is marked changed first, so even a rejected update invalidates the previous
			// check result.
			MaskIsChanged();
			_containsInvalidSubstrings = invalidSubstringsAreMet;

			// A dependency substring whose key differs from the single allowed dependency makes
			// the update invalid and keeps the previous CurrentContext.
			if (substrings.Any(substring => substring is IfcMaskDependencySubstring { Dependency: not null } dependency && !dependency.Dependency.HasSameKey(_context.Dependencies[0])))
				_containsInvalidSubstrings = true;
			else
			{
				// Substrings that carry errors are still built; their flag is merged into
				// _containsInvalidSubstrings.
				CurrentContext = _converter.BuildMask(substrings, _context.Dependencies, out bool hasErrors);
				_containsInvalidSubstrings |= hasErrors;
				OnPropertyChanged(nameof(CurrentContext));
			}
		}

		public void MaskIsChanged()
		{
			if (!IsEditingSupported)
				return;

			_maskIsChanged = true;
			IsMaskValid = false;
			Error = string.Empty;
		}

		[Localizable(false)]
		public void InsertFunction(string functionName)
		{
			Guard.ThrowIf.Argument.IsNull(functionName, nameof(functionName));

			if (!IsEditingSupported)
				return;

			MaskIsChanged();
			// The view receives the name with empty parentheses appended, so Round becomes
			// Round().
			FunctionInserted?.Invoke(this, functionName + "()");
		}

		public void InsertDependency(IfcMaskDependencySubstring substring)
		{
			Guard.ThrowIf.Argument.IsNull(substring, nameof(substring));

			// Only a resolved dependency with the same key as the mask's single dependency is
			// inserted; any other is ignored without raising the event.
			if (!IsEditingSupported || substring.Dependency == null || !substring.Dependency.HasSameKey(_context.Dependencies[0]))
				return;

			MaskIsChanged();
			DependencyInserted?.Invoke(this, substring);
		}

		protected abstract string GetValidationError(IfcMaskEditorContext context);

		private void ShowFunctionsList()
		{
			if (!IsEditingSupported)
				return;

			FunctionsListRequested?.Invoke(this, EventArgs.Empty);
		}

		private void CheckMask()
		{
			if (!IsEditingSupported || !_maskIsChanged)
				return;

			// Raised first so the view can call UpdateMask with its latest substrings; the changed
			// flag is cleared afterwards because that call sets it again.
			MaskUpdateRequested?.Invoke(this, EventArgs.Empty);
			_maskIsChanged = false;

			// Invalid substrings reported by the view, or error substrings re-derived from
			// CurrentContext, give the fixed invalid-dependency error without asking the subclass.
			if (_containsInvalidSubstrings || MaskSubstrings.Any(substring => substring.HasError))
			{
				Error = _invalidDependencyError;
				IsMaskValid = false;
			}
			else
			{
				Error = GetValidationError(CurrentContext);
				// An empty message from the subclass means the mask is valid.
				IsMaskValid = Error.Length == 0;
			}
		}

		private void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Starts true so that the first check is allowed before any edit.
		/// </summary>
		private bool _maskIsChanged = true;

		private readonly IfcMaskEditorContext _context;
		private readonly ConcurrentIfcMaskRepresentationConverter _converter;
		private readonly string _invalidDependencyError;

		private bool _containsInvalidSubstrings;
		private bool _isMaskValid;
		private string _error = string.Empty;
	}
}
