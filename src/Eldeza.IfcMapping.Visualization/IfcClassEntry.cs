/*
 * Wraps an IFC object class and its display info as a bindable entry whose only mutable state,
 * IsEnabled, raises PropertyChanged when its value actually changes. Equality and hashing use
 * Class and Info only, so toggling IsEnabled never changes how an entry compares.
 */
using Eldeza.ModelsRepository.DataProvider;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Eldeza.IfcMapping.Visualization;

public sealed class IfcClassEntry : IEquatable<IfcClassEntry>, INotifyPropertyChanged
{
	/// <summary>
	/// IsEmpty tests only Class.Name, so this sentinel counts as empty through its class name.
	/// </summary>
	public static IfcClassEntry Empty { get; } = new(new IfcObjectClass(string.Empty), new IfcClassInfo(string.Empty, string.Empty));

	private bool _isEnabled = true;

	public IfcClassEntry(IfcObjectClass @class, IfcClassInfo info)
	{
		// Only info is null-checked; @class is stored as given.
		Guard.ThrowIf.Argument.IsNull(info);
		Class = @class;
		Info = info;
	}

	public IfcObjectClass Class { get; }
	public IfcClassInfo Info { get; }
	public string FullName => Info.FullName;
	public bool IsEmpty => string.IsNullOrEmpty(Class.Name);

	public bool IsEnabled
	{
		get => _isEnabled;
		set
		{
			// Writing the same value returns early, so no event fires.
			if (_isEnabled == value)
				return;
			_isEnabled = value;
			OnPropertyChanged();
		}
	}

	public event PropertyChangedEventHandler? PropertyChanged;

	/// <summary>
	/// Info is a record, so infos with equal Name and FullName match.
	/// </summary>
	public bool Equals(IfcClassEntry? other) => other is not null && Class.Equals(other.Class) && Info == other.Info;
	public override bool Equals(object? obj) => ReferenceEquals(this, obj) || obj is IfcClassEntry other && Equals(other);
	public override int GetHashCode() => HashCode.Combine(Class, Info);
	public static bool operator ==(IfcClassEntry? left, IfcClassEntry? right) => Equals(left, right);
	public static bool operator !=(IfcClassEntry? left, IfcClassEntry? right) => !Equals(left, right);

	/// <summary>
	/// CallerMemberName supplies "IsEnabled" when called from that setter.
	/// </summary>
	private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}
}
