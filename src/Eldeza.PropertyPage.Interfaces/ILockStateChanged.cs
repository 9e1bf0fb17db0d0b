namespace Eldeza.PropertyPage.Interfaces;

/// <summary>
/// Raised when the lock state changes.
/// </summary>
public interface ILockStateChanged
{
    event EventHandler? LockStateChanged;
}
