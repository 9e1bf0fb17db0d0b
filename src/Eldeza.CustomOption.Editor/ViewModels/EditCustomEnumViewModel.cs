/*
 * Edits an ordered list of enum values and reports whether they are valid through ErrorText. The
 * given values are copied into an observable collection. One shared handler is attached to each
 * value so that any edit raises ErrorText changed; adding a value attaches the handler and
 * removing one detaches it. Four relay commands take the selected value as their parameter. The
 * move commands are disabled at the ends of the list, and adds and removes also raise ErrorText.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using System.Runtime.CompilerServices;
using Eldeza.CustomOption.Editor.Resources;
using Eldeza.Windows.Input;
using JetBrains.Annotations;

namespace Eldeza.CustomOption.Editor.ViewModels;

/// <inheritdoc
///     cref="IEditCustomEnumViewModel" />
public sealed class EditCustomEnumViewModel : IEditCustomEnumViewModel
{
    /// <summary>
    /// One delegate instance is kept so RemoveValue can unsubscribe exactly what was subscribed; a
    /// new lambda would not match and would stay attached.
    /// </summary>
    private readonly PropertyChangedEventHandler _errorTextChanged;

    /// <inheritdoc />
    public EditCustomEnumViewModel(IReadOnlyList<CustomEnumNewValue> rangeValidValues)
    {
        Guard.ThrowIf.Argument.IsNull(rangeValidValues, nameof(rangeValidValues));

        _errorTextChanged = (_, _) => OnPropertyChanged(nameof(ErrorText));
        
        // The copy means reordering, adding and removing do not change the caller's list, though
        // the value objects themselves are shared.
        RangeValidValues = new ObservableCollection<CustomEnumNewValue>(rangeValidValues);
        
        foreach (var rangeValidValue in RangeValidValues)
        {
            rangeValidValue.PropertyChanged += _errorTextChanged;
        }

        AddNewCustomEnumValue = new RelayCommand(_ => true, AddNewValue);
        RemoveCurrentCustomEnumValue = new RelayCommand(o => o is not null, RemoveValue);
        // Disabled for the first item, so MoveUp never moves to index -1.
        MoveUpCurrentCustomEnumValue = new RelayCommand(o => o is not null && RangeValidValues.IndexOf((CustomEnumNewValue)o) != 0, MoveUp);
        // Disabled for the last item; with three values, index 2 cannot move down, so MoveDown
        // never passes Count.
        MoveDownCurrentCustomEnumValue = new RelayCommand(o => o is not null && RangeValidValues.IndexOf((CustomEnumNewValue)o) !=  RangeValidValues.Count - 1, MoveDown);
    }

    private void MoveDown(object? arg)
    {
        if (arg is null)
            return;

        var value = (CustomEnumNewValue)arg;
        var index = RangeValidValues.IndexOf(value);
        
        // Order does not affect ErrorText, so no notification is raised here; the collection's own
        // Move change reorders the view.
        RangeValidValues.Move(index, index + 1);
    }

    private void MoveUp(object? arg)
    {
        if (arg is null)
            return;

        var value = (CustomEnumNewValue)arg;
        var index = RangeValidValues.IndexOf(value);
        
        RangeValidValues.Move(index, index - 1);
    }
    
    private void RemoveValue(object? arg)
    {
        if (arg is null)
            return;

        var value = (CustomEnumNewValue)arg;
        // Detached before removal so a removed value no longer raises ErrorText.
        value.PropertyChanged -= _errorTextChanged;
        
        RangeValidValues.Remove(value);
        
        OnPropertyChanged(nameof(ErrorText));
    }
    
    private void AddNewValue(object? e)
    {
        // A new value starts empty, so ErrorText shows the empty-field error until the user fills
        // it.
        var value = new CustomEnumNewValue(string.Empty);
        value.PropertyChanged += _errorTextChanged;
        
        RangeValidValues.Add(value);
        
        OnPropertyChanged(nameof(ErrorText));
    }

    /// <inheritdoc />
    public ObservableCollection<CustomEnumNewValue> RangeValidValues { get; }

    /// <inheritdoc />
    public ICommand AddNewCustomEnumValue { get; }

    /// <inheritdoc />
    public ICommand RemoveCurrentCustomEnumValue { get; }

    /// <inheritdoc />
    public ICommand MoveUpCurrentCustomEnumValue { get; }
    
    /// <inheritdoc />
    public ICommand MoveDownCurrentCustomEnumValue { get; }

    /// <inheritdoc />
    public string ErrorText
    {
        get
        {
            // Empty fields are checked first, so ["a", "", "a"] reports the empty-field error, not
            // the duplicate error.
            if (RangeValidValues.Any(v => string.IsNullOrWhiteSpace(v.Value))) 
                return Strings.EnumEmptyFieldError;

            // The comparison is ordinal and case-sensitive: "A" and "a" are distinct, while a
            // second "a" makes Add return false and reports the duplicate error.
            var values = new HashSet<string>(StringComparer.Ordinal);

            if (RangeValidValues.Any(rangeValidValue => !values.Add(rangeValidValue.Value)))
                return Strings.EnumFieldsUniqueError;

            // An empty string means the values are valid, including when the list has no values.
            return string.Empty;
        }
    }

    #region INotifyPropertyChanged Members

    /// <inheritdoc />
    public event PropertyChangedEventHandler? PropertyChanged;

    #endregion
    
    [NotifyPropertyChangedInvocator]
    private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
