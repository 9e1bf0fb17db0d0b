namespace Eldeza.PropertyPage.Interfaces;

/// <summary>
/// Raised when the range of valid values changes.
/// </summary>
public interface IRangeValidValuesChanged
{
    event EventHandler? RangeValidValuesChanged;
}
