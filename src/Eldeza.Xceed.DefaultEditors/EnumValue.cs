/*
 * Wraps one enum member as a check combo box item, holding its name, the parsed value, a localized
 * display name and a selection flag. The display name is computed once in the constructor, and
 * IsSelected raises PropertyChanged so the control sees changes.
 */
using System;
using Eldeza.Localization;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Eldeza.Xceed.DefaultEditors
{
	public sealed class EnumValue<TEnum> : INotifyPropertyChanged where TEnum : struct, Enum
	{
		private bool _isSelected;
		public event PropertyChangedEventHandler? PropertyChanged;
		private readonly string _name;

		public EnumValue(string name)
		{
			Guard.ThrowIf.Argument.IsNull(name, nameof(name));
			_name = name;
			// Value is parsed here, so a name that is not a member of TEnum throws from the
			// constructor.
			DisplayName = LocalizeName();
		}

		public TEnum Value
		{
			get
			{
				// The value is parsed from the stored name on every read instead of being cached.
				if (!Enum.TryParse<TEnum>(_name, out var parseResult))
				{
					throw new ArgumentOutOfRangeException(_name);
				}
				return parseResult;
			}
		}

		public string DisplayName { get; }

		public bool IsSelected
		{
			get => _isSelected;
			set
			{
				// The field changes before the event fires, so handlers reading IsSelected see the
				// new value.
				_isSelected = value;
				// The event is raised on every assignment, even when the value does not change.
				OnPropertyChanged(nameof(IsSelected));
			}
		}

		private void OnPropertyChanged([CallerMemberName] string? propertyName = null) =>
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

		private string LocalizeName()
		{
			var localizedConverter = new ConcurrentLocalizedEnumConverter<TEnum>();
			var localizedValue = localizedConverter.Convert(Value);
			return localizedValue;
		}
	}
}
