namespace Eldeza.Infrastructure.Model.Automation;

/// <summary>
/// Settings of the UI automation support of the plug-in's windows.
/// </summary>
public sealed class UIAutomationSettings
{
    /// <summary>
    /// Whether the windows' UI automation peers are turned off.
    /// </summary>
    public bool IsAutomationDisabled { get; init; }
}
