/*
 * Holds a process-wide flag that reads as disabled until the application-scope enabler is
 * constructed, which then copies the value from the settings provider once.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Infrastructure.Model.Automation;
using Eldeza.Interceptors;
using Eldeza.Logging;

namespace Eldeza.WPF.Controls.MultiSelectTreeView;

internal static class UiAutomationSettingsState
{
	internal static bool IsAutomationDisabled { get; set; } = true;
}

[UsedImplicitly]
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class UiAutomationSettingsStateEnabler
{
	public UiAutomationSettingsStateEnabler(IConcurrentUIAutomationSettingsProvider uiAutomationSettingsProvider)
	{
		Guard.ThrowIf.Argument.IsNull(uiAutomationSettingsProvider);
		UiAutomationSettingsState.IsAutomationDisabled = uiAutomationSettingsProvider.Provide().IsAutomationDisabled;
	}
}
