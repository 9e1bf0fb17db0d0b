/*
 * Holds two bindable cutting settings for straight elements. Each setter stores the new value and
 * then raises PropertyChanged, with the property name filled in by CallerMemberName.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadAutomaticTraceRouting.Commands.ViewModels;

public sealed class StraightElementCuttingSettingsViewModel : INotifyPropertyChanged
{
    /// <summary>
    /// Defaults to false.
    /// </summary>
    private bool _cutToNearestBoundary;
    /// <summary>
    /// Starts as Length.Default rather than an uninitialized value.
    /// </summary>
    private Length _preservedDistanceFromConnectionToBoundary = Length.Default;

    public bool CutToNearestBoundary
    {
        get => _cutToNearestBoundary;
        set
        {
            // The event is raised even when the new value equals the old one.
            _cutToNearestBoundary = value;
            OnPropertyChanged();
        }
    }

    public Length PreservedDistanceFromConnectionToBoundary
    {
        get => _preservedDistanceFromConnectionToBoundary;
        set
        {
            // A rejected value leaves the field unchanged and raises no event.
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            _preservedDistanceFromConnectionToBoundary = value;
            OnPropertyChanged();
        }
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}
