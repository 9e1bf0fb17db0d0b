/*
 * View model of the import mask editor dialog. It holds the mask being edited and exposes it as
 * substrings for the text box. It rebuilds the mask from substrings the view passes to UpdateMask,
 * and validates it on request through the injected converter and validator. Editing is supported
 * only when the original mask has exactly one dependency; otherwise the mutating methods return
 * early and Error holds an unsupported-dependencies message. The view is driven through events:
 * MaskUpdateRequested asks it to push its substrings before a check, and the other events ask it
 * to insert text or show the function list.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.IfcMapping.Visualization.Resources;
using Eldeza.Windows.Input;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcMapping.Visualization.Implementation.ImportMaskEditing
{
    /// <summary>
    /// Реализует <see cref="IIfcImportMaskEditorViewModel"/>.
    /// </summary>
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class IfcImportMaskEditorViewModel :
                                  IIfcImportMaskEditorViewModel
    {
        private readonly IfcImportMaskEditorContext _context;
        private readonly IConcurrentIfcImportMaskRepresentationConverter _converter;
        private readonly IConcurrentIfcImportMaskValidator _validator;
        /// <summary>
        /// Set when the last substrings the view pushed contained invalid pieces or a dependency
        /// other than the single allowed one. Read only by CheckMask.
        /// </summary>
        private bool _containsInvalidSubstrings;
        private bool _isMaskValid;
        /// <summary>
        /// Starts true so a check is possible before any edit. CheckMask clears it, and
        /// MaskIsChanged sets it again.
        /// </summary>
        private bool _maskIsChanged = true;
        private string _error = string.Empty;

        public IfcImportMaskEditorViewModel(
                   IfcImportMaskEditorContext context,
                   IConcurrentIfcImportMaskRepresentationConverter converter,
                   IConcurrentIfcImportMaskValidator validator)
        {
            Guard.ThrowIf.Argument.IsNull(context, nameof(context));
            Guard.ThrowIf.Argument.IsNull(converter, nameof(converter));
            Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));

            _context = context;
            _converter = converter;
            _validator = validator;

            // Only a single dependency is supported; zero or several dependencies leave the mask
            // read-only.
            IsEditingSupported = context.Mask.Dependencies.Count == 1;

            CurrentMask = context.Mask;
            // Only the first dependency gets a list item. Its insert action is InsertDependency,
            // which raises DependencyInserted for the view.
            Dependencies = context.Mask.Dependencies.IsEmpty
                ? ConstantList<IfcImportMaskDependencyViewModel>.Empty
                : ConstantList.Create(
                       new IfcImportMaskDependencyViewModel(
                              context.Mask.Dependencies[0],
                              context.SourcePropertyType,
                              InsertDependency));

            // Adding and removing dependencies is never possible: both commands always report that
            // they cannot execute, and their actions do nothing.
            AddDependencyCommand = new RelayCommand(
                                       (_) => false,
                                       (_) => { });

            RemoveDependencyCommand = new RelayCommand(
                                          (_) => false,
                                          (_) => { });

            // CanExecute mirrors the guard in CheckMask, so the command is disabled after a check
            // until the next change.
            CheckMaskCommand = new RelayCommand(
                                   (_) => IsEditingSupported && _maskIsChanged,
                                   (_) => CheckMask());

            ShowFunctionsListCommand = new RelayCommand(
                                           (_) => IsEditingSupported,
                                           (_) => ShowFunctionsList());

            if (!IsEditingSupported)
            {
                Error = Strings.IfcImportMaskUnsupportedDependencies;
            }
        }

        /// <inheritdoc/>
        public IfcMappingPropertyImportMask CurrentMask { get; private set; }

        /// <inheritdoc/>
        public ConstantList<IIfcImportMaskSubstring> MaskSubstrings =>
                                                          CurrentMask.Dependencies.IsEmpty
            ? ConstantList.Create<IIfcImportMaskSubstring>(
                  new IfcImportMaskTextSubstring(CurrentMask.Mask))
            : _converter.SplitToSubstrings(CurrentMask);

        /// <inheritdoc/>
        public ConstantList<IfcImportMaskDependencyViewModel> Dependencies { get; }

        /// <inheritdoc/>
        public bool IsMaskValid
        {
            get => _isMaskValid;
            private set
            {
                _isMaskValid = value;
                OnPropertyChanged();
            }
        }

        /// <inheritdoc/>
        public bool IsEditingSupported { get; }

        /// <inheritdoc/>
        public string Error
        {
            get => _error;
            private set
            {
                _error = value;
                OnPropertyChanged();
            }
        }

        /// <inheritdoc/>
        public string this[string columnName] => Error;

        /// <inheritdoc/>
        public ICommand AddDependencyCommand { get; }

        /// <inheritdoc/>
        public ICommand RemoveDependencyCommand { get; }

        /// <inheritdoc/>
        public ICommand CheckMaskCommand { get; }

        /// <inheritdoc/>
        public ICommand ShowFunctionsListCommand { get; }

        /// <inheritdoc/>
        public void UpdateMask(ConstantList<IIfcImportMaskSubstring> substrings,
                                bool invalidSubstringsAreMet)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(substrings.IsValid, nameof(substrings));

            if (!IsEditingSupported)
            {
                return;
            }

            // Every push of substrings counts as a change, so validity and the error are reset
            // before the new content is examined.
            MaskIsChanged();
            _containsInvalidSubstrings = invalidSubstringsAreMet;

            // A dependency substring that resolves to anything other than the mask's only
            // dependency makes the content invalid. CurrentMask then keeps its previous value and
            // no change is announced, so the next CheckMask reports an invalid dependency.
            if (substrings.Any(substring => substring is IfcImportMaskDependencySubstring dependencySubstring &&
                                            dependencySubstring.Dependency is not null &&
                                            !dependencySubstring.Dependency.Equals(_context.Mask.Dependencies[0])))
            {
                _containsInvalidSubstrings = true;
                return;
            }

            // BuildMask always receives the original dependency list, so the rebuilt mask keeps
            // that one dependency.
            CurrentMask = _converter.BuildMask(
                              substrings,
                              _context.Mask.Dependencies,
                              out bool hasInvalidReferences);

            // OR-ing keeps an invalid flag reported by the view even when BuildMask finds no
            // error.
            _containsInvalidSubstrings |= hasInvalidReferences;

            OnPropertyChanged(nameof(CurrentMask));
        }

        /// <inheritdoc/>
        public void MaskIsChanged()
        {
            if (!IsEditingSupported)
            {
                return;
            }

            _maskIsChanged = true;
            // Resetting through the property setters raises PropertyChanged for IsMaskValid and
            // Error.
            IsMaskValid = false;
            Error = string.Empty;
        }

        /// <inheritdoc/>
        [Localizable(false)]
        public void InsertFunction(string functionName)
        {
            Guard.ThrowIf.Argument.IsNull(functionName, nameof(functionName));

            if (!IsEditingSupported)
            {
                return;
            }

            MaskIsChanged();
            // The view receives the name with empty parentheses appended; for example, "Round"
            // becomes "Round()".
            FunctionInserted?.Invoke(this, $"{functionName}()");
        }

        /// <inheritdoc/>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <inheritdoc/>
        public event EventHandler? MaskUpdateRequested;

        /// <inheritdoc/>
        public event EventHandler<IfcImportMaskDependencySubstring>
                                  DependencyInserted;

        /// <inheritdoc/>
        public event EventHandler<string> FunctionInserted;

        /// <inheritdoc/>
        public event EventHandler? FunctionsListRequested;

        /// <summary>
        /// Рассылает сообщение об изменении свойства.
        /// </summary>
        /// <param name="propertyName">Имя свойства.</param>
        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void InsertDependency(IfcImportMaskDependencySubstring substring)
        {
            if (!IsEditingSupported)
            {
                return;
            }

            MaskIsChanged();
            DependencyInserted?.Invoke(this, substring);
        }

        private void ShowFunctionsList()
        {
            if (IsEditingSupported)
            {
                FunctionsListRequested?.Invoke(this, EventArgs.Empty);
            }
        }

        private void CheckMask()
        {
            if (!IsEditingSupported || !_maskIsChanged)
            {
                return;
            }

            // Raised before the checks so a handler can push the current substrings through
            // UpdateMask. The code below reads CurrentMask and _containsInvalidSubstrings only
            // after the event returns.
            MaskUpdateRequested?.Invoke(this, EventArgs.Empty);
            // The flag is cleared only after the event because UpdateMask calls MaskIsChanged,
            // which sets it back to true.
            _maskIsChanged = false;

            // Invalid references are caught here before the validator runs. They can come from the
            // pushed content, or from re-splitting CurrentMask, which MaskSubstrings does on every
            // read.
            if (_containsInvalidSubstrings ||
                MaskSubstrings.Any(substring => substring.HasError))
            {
                Error = Strings.IfcImportMaskContainsInvalidDependency;
                IsMaskValid = false;
                return;
            }

            // The result is inverted because TryGetError returns true when there is an error. On
            // success its message is empty, which clears Error.
            IsMaskValid = !_validator.TryGetError(
                              CurrentMask,
                              _context.ResultType,
                              out string error);

            Error = error;
        }
    }
}
