namespace Eldeza.PropertyPage.Interfaces;

/// <summary>
/// Raised when the value editor becomes read-only or editable.
/// </summary>
public interface IIsValueEditorReadOnlyChanged
{
    event EventHandler? IsValueEditorReadOnlyChanged;
}
