/*
 * Holds one check-list row: the element, its text fixed at construction, and a checked flag that
 * reports each change to bindings.
 */
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Data;

namespace Eldeza.CommonValueObjects.Editors
{
    /// <summary>
    /// One row in the check list of a collection editor: the element, the text the converter gives
    /// for it, and whether it is checked.
    /// </summary>
    public sealed class CollectionElementValue : INotifyPropertyChanged
    {
        private bool _isSelected;

        public CollectionElementValue(object value, IValueConverter displayNameConverter)
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            Guard.ThrowIf.Argument.IsNull(displayNameConverter, nameof(displayNameConverter));
            Value = value;
            // The text is computed once with the current culture; a converter result that is null
            // or not a string becomes empty.
            DisplayName = displayNameConverter.Convert(value, typeof(string), null, CultureInfo.CurrentCulture) as string
                ?? string.Empty;
        }

        public object Value { get; }

        public string DisplayName { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // Notifies on every assignment, even when the flag keeps its value.
                _isSelected = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new(propertyName));
        }
    }
}
