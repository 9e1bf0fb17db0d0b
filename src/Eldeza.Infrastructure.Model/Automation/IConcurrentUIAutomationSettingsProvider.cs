namespace Eldeza.Infrastructure.Model.Automation;

/// <summary>
/// Provides the UI automation settings.
/// </summary>
public interface IConcurrentUIAutomationSettingsProvider
{
    UIAutomationSettings Provide();
}
