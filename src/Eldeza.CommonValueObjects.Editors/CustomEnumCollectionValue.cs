/*
 * One entry of the check combo box list. It wraps a value, its outdated flag and display text, all
 * fixed at construction. It raises PropertyChanged for IsSelected, so the control and the entry
 * stay in step.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Eldeza.CommonValueObjects.Editors
{
    public sealed class CustomEnumCollectionValue : INotifyPropertyChanged
	{
		private bool _isSelected;
		
		public CustomEnumCollectionValue(CustomEnumValue value, bool isOutdated)
		{
			Guard.ThrowIf.Argument.IsNull(value, nameof(value));
			Value = value;
			IsOutdated = isOutdated;
			DisplayName = value.ToStringRepresentation(isOutdated);
		}

		public CustomEnumValue Value { get; }
		public bool IsOutdated { get; }
		
		public string DisplayName { get; }

		public bool IsSelected
		{
			get => _isSelected;
			// Notifies even when the new value equals the old one.
			set
			{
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
