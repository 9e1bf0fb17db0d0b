/*
 * Option entry shown in a group's candidate list. It wraps an optional construction candidate and
 * a display text that raises change notification.
 */
using Eldeza.Constructions.Commands;
using Prisarix.Common.Guard;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
namespace Eldeza.Constructions.ClientCommands.ObjectGroups;
public sealed class ObjectGroupOptionViewModel : INotifyPropertyChanged
{
	/// <summary>
	/// Null for an option that stands for no construction.
	/// </summary>
	private readonly ConstructionCandidate? _candidate;
	private string _text = string.Empty;
	public event PropertyChangedEventHandler? PropertyChanged;
	public string Text
	{
		get
		{
			return _text;
		}
		internal set
		{
			Guard.ThrowIf.Argument.IsNull(value, "value");
			// Notification is raised only when the text actually changes.
			if (_text != value)
			{
				_text = value;
				OnPropertyChanged();
			}
		}
	}
	/// <summary>
	/// Null when the option has no candidate.
	/// </summary>
	public string? FullPath => _candidate?.Path.Text;
	internal ObjectGroupOptionViewModel(ConstructionCandidate? candidate)
	{
		_candidate = candidate;
	}
	public bool TryGetCandidate([MaybeNullWhen(false)] out ConstructionCandidate candidate)
	{
		candidate = _candidate;
		return candidate != null;
	}
	private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}
}
