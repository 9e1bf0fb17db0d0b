/*
 * Builds UIAutomationSettings from the IsAutomationDisabled environment variable, which is read
 * again on every call.
 */
using System;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Infrastructure.Model.Automation;

namespace Eldeza.Infrastructure.Implementation.Automation;

/// <summary>
/// Поставщик настроек UI-автоматизации.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
public sealed class ConcurrentUIAutomationSettingsProvider : IConcurrentUIAutomationSettingsProvider
{
    /// <inheritdoc/>
    public UIAutomationSettings Provide()
    {
        var isDisabled = Environment.GetEnvironmentVariable("IsAutomationDisabled");
        // An unset or empty variable yields default settings.
        if (string.IsNullOrEmpty(isDisabled))
        {
            return new UIAutomationSettings();
        }

        // The parse result is discarded. Text that bool.TryParse rejects, such as "yes", leaves
        // the flag false, while "True" or "true" sets it.
        _ = bool.TryParse(isDisabled, out var isAutomationDisabled);
        return new UIAutomationSettings
        {
            IsAutomationDisabled = isAutomationDisabled
        };
    }
}
