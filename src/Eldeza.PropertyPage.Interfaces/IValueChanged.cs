namespace Eldeza.PropertyPage.Interfaces;

/// <summary>
/// Raised when the value changes.
/// </summary>
public interface IValueChanged
{
    event EventHandler? ValueChanged;
}
