namespace Eldeza.PropertyPage.Interfaces;

/// <summary>
/// Raised when the property is shown or hidden.
/// </summary>
public interface IIsBrowsableChanged
{
    event EventHandler? IsBrowsableChanged;
}
