#nullable enable
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Eldeza.Constructions.ClientLogic;
using Eldeza.Constructions.Commands;

namespace Eldeza.Constructions.ClientCommands.ObjectGroups;

/// <summary>
/// Object of a group shown under an expanded row: its name and what becomes of it with the current selection.
/// </summary>
public sealed class GroupObjectViewModel : INotifyPropertyChanged
{
    private bool _isCopied = true;
    private TextWithNames _note = TextWithNames.Empty;

    internal GroupObjectViewModel(string name)
    {
        Guard.ThrowIf.Argument.IsNull<string>(name);

        // Empty names are shown through the untitled fallback.
        Name = ObjectNames.OrUntitled(name);
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    public string Name { get; }
    /// <summary>
    /// Whether the bindings of an object are copied with it.
    /// </summary>
    public bool IsCopied
    {
        get => _isCopied;
        private set
        {
            if (_isCopied == value)
            {
                return;
            }
            _isCopied = value;
            OnPropertyChanged();
        }
    }
    /// <summary>
    /// Why the bindings are not copied; empty if they are.
    /// </summary>
    public TextWithNames Note
    {
        get => _note;
        private set
        {
            // Note is compared by reference, so an equal but new text still raises a change
            // notice.
            if (ReferenceEquals(_note, value))
            {
                return;
            }
            _note = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Each property raises its own change notice only when its value changes.
    /// </summary>
    internal void Update(bool isCopied, TextWithNames note)
    {
        Guard.ThrowIf.Argument.IsNull(note);

        IsCopied = isCopied;
        Note = note;
    }

    private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
