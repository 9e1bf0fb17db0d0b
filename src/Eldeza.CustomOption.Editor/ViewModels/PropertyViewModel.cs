/*
 * View model for one property of a custom option. It holds the name, category, clarification, type
 * and allowed enum values, and raises PropertyChanged when they change. Every public setter goes
 * through TrySetValue, which accepts a change, notifies the view and, on a user edit, sends an
 * UpdatePropertyInCustomOptionCommand. Update refreshes the fields from repository data with
 * _isUpdating raised, so the refresh sends no command. EditCustomEnum opens a modal dialog to edit
 * the allowed enum values.
 */
using Eldeza.CommonValueObjects;
using Eldeza.RepositoryCommands.Client;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using System.ComponentModel;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider.TypeDefinitions;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Eldeza.Windows.Input;
using Eldeza.Core.Wpf;
using Eldeza.RepositoryCommands.Base;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Editor.Basic.Events.Families;

namespace Eldeza.CustomOption.Editor.ViewModels
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    public sealed class PropertyViewModel : IPropertyViewModel, INotifyPropertyChanged
    {
        private readonly IConcurrentRepositoryCommandsClient _commandsClient;
        private InstanceId _optionDescriptionId;
        private string _categoryName;
        /// <summary>
        /// True only while Update runs. It lets setters write even when the property is not
        /// editable, and it stops TrySetValue from sending a command for data that came from the
        /// repository.
        /// </summary>
        private bool _isUpdating;
        private string _name;
        private string _clarification;
        private ITypeDefinition _type;
        private readonly IModalWindowService _modalWindowService;
        private IReadOnlyList<CustomEnumValue> _rangeValidValues;
        private bool _isEditable;

        public PropertyViewModel(
            InstanceId optionDescriptionId,
            IPropertyData data,
            IConcurrentRepositoryCommandsClient commandsClient,
            bool isEditable,
            IModalWindowService modalWindowService)
        {
            Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));
            Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));

            this._optionDescriptionId = optionDescriptionId;
            this._commandsClient = commandsClient;
            this._modalWindowService = modalWindowService;
            this._categoryName = data.CategoryName;
            this._name = data.Name;
            this._type = data.Type;
            this._clarification = data.Clarification;
            this._rangeValidValues = data.RangeValidValues;
            this.Id = data.Id;
            this._isEditable = isEditable;
            // The command parameter is ignored.
            this.EditCustomEnum = new DelegateCommand((_) => EditRangeValidValues());
        }

        public DataValueFieldId Id { get; }
        public bool IsEditable
        {
            get => _isEditable;
            // Raises PropertyChanged directly instead of using TrySetValue, so no editable check
            // applies, no command is sent, and the event fires even if the value is unchanged.
            private set
            {
                _isEditable = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// True for a single custom enum type or a generic list of CustomEnumValue.
        /// GetCustomOptionPropertyData reads it to decide whether RangeValidValues goes into the
        /// command.
        /// </summary>
        public bool IsCustomEnumType => Type is ICustomEnumValueTypeDefinition ||
            (Type is IGenericListTypeDefinition<CustomEnumValue>);

        public ICommand EditCustomEnum { get; }

        public string CategoryName
        {
            get => _categoryName;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));
                TrySetValue(ref _categoryName, value);
            }
        }

        public IReadOnlyList<CustomEnumValue> RangeValidValues
        {
            get => _rangeValidValues;
            // Private: only Update and the edit dialog change the allowed values.
            private set => TrySetValue(ref _rangeValidValues, value);
        }

        public ITypeDefinition Type
        {
            get => _type;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));
                TrySetValue(ref _type, value);
            }
        }

        public string Name
        {
            get => _name;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));
                TrySetValue(ref _name, value);
            }
        }

        public string Clarification
        {
            get => _clarification;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));
                TrySetValue(ref _clarification, value);
            }
        }

        private void EditRangeValidValues()
        {
            // The dialog edits new CustomEnumNewValue objects, so the current list changes only if
            // the dialog result is accepted.
            var customEnumViewModel = new EditCustomEnumViewModel(RangeValidValues
                .Select(v => new CustomEnumNewValue(v.Value)).ToList());
            var editEnumValuesDialog = new EditCustomEnumDialog(customEnumViewModel);

            // Only an explicit false result cancels; true or null applies the edited values.
            if (_modalWindowService.ShowDialogOnOwner(editEnumValuesDialog) != false)
            {
                // This assignment passes through TrySetValue, so it is dropped when the property
                // is not editable and otherwise sends a command.
                this.RangeValidValues = customEnumViewModel.RangeValidValues
                    .Select(v => new CustomEnumValue(v.Value)).ToList();
            }
        }
        /// <summary>
        /// Refreshes the view from repository data, including RangeValidValues.
        /// </summary>
        public void Update(IPropertyData data, InstanceId familyDescriptionId, bool isEditable)
        {
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));
            // The flag is set before any assignment so that each setter bypasses the editable
            // check and sends no command. IsEditable is set last, after the values.
            this._isUpdating = true;
            this._optionDescriptionId = familyDescriptionId;
            this.Name = data.Name;
            this.Type = data.Type;
            this.CategoryName = data.CategoryName;
            this.Clarification = data.Clarification;
            this.RangeValidValues = data.RangeValidValues;
            this.IsEditable = isEditable;
            this._isUpdating = false;
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        private UpdateCustomOptionPropertyData GetCustomOptionPropertyData()
        {
            // For a property that is not a custom enum type, null is sent in place of the allowed
            // values.
            var value = IsCustomEnumType ? RangeValidValues : null;
            return new UpdateCustomOptionPropertyData(
                Name,
                CategoryName,
                Clarification,
                value);
        }

        /// <summary>
        /// Only Name is checked, so an empty name is the one rejected state.
        /// </summary>
        private bool IsValid() =>
            !string.IsNullOrEmpty(Name);

        private void TrySetValue<T>(ref T target, T value, [CallerMemberName] string? propertyName = null)
        {
            // Outside Update, a non-editable property ignores all writes. A value equal to the
            // current one is also ignored, so no event or command fires.
            if ((_isUpdating == false && IsEditable == false) ||
                Equals(target, value))
            {
                return;
            }

            // The field is written first because IsValid reads the properties. Setting Name to ""
            // makes IsValid false, so the old name is restored with no event and no command.
            var oldValue = target;
            target = value;

            if (IsValid() == false)
            {
                target = oldValue;
                return;
            }

            OnPropertyChanged(propertyName);
            // Each accepted user edit sends a command carrying all of the editable fields, not
            // just the one that changed.
            if (_isUpdating == false)
            {
                _commandsClient.SendCommand(new UpdatePropertyInCustomOptionCommand(
                        Id,
                        _optionDescriptionId,
                        GetCustomOptionPropertyData()));
            }
        }

        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
