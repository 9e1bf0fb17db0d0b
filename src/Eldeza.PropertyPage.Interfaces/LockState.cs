namespace Eldeza.PropertyPage.Interfaces;

/// <summary>
/// Lock state of a property on the property page.
/// </summary>
public enum LockState
{
    /// <summary>
    /// The property's lock cannot be changed.
    /// </summary>
    Undefined,

    Unlocked,

    Locked,

    /// <summary>
    /// The lock can be switched; it is neither locked nor unlocked yet.
    /// </summary>
    Switcher,

    /// <summary>
    /// The bound properties are in different lock states.
    /// </summary>
    Mixed
}
