/*
 * Holds one editable enum value string that is never null, because both the constructor and the
 * setter reject null. Each set raises PropertyChanged for Value, and EditCustomEnumViewModel
 * listens to that event to re-check its error text.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;

namespace Eldeza.CustomOption.Editor.ViewModels;

/// <inheritdoc cref="INotifyPropertyChanged" />
public sealed class CustomEnumNewValue : INotifyPropertyChanged
{
    private string _value;

    /// <inheritdoc />
    [Localizable(false)]
    public CustomEnumNewValue(string value)
    {
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));

        _value = value;
    }

    /// <inheritdoc />
    public string Value
    {
        get => _value;
        set
        {
            // An empty or whitespace string is accepted here; the editor's ErrorText reports it
            // instead.
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            _value = value;
            OnPropertyChanged();
        }
    }

    #region INotifyPropertyChanged Members

    /// <inheritdoc />
    public event PropertyChangedEventHandler? PropertyChanged;

    #endregion

    [NotifyPropertyChangedInvocator]
    private void OnPropertyChanged([CallerMemberName] string? propertyName = null) => 
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}
