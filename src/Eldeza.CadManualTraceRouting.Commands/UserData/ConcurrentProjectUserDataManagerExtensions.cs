/*
 * Reads and writes the manual trace routing settings in per-project user data under one fixed key.
 * When nothing is stored, default settings are returned.
 */
using Eldeza.Infrastructure.Model.UserData;
using Prisarix.Common.Guard;

namespace Eldeza.CadManualTraceRouting.Commands.UserData
{
    internal static class ConcurrentProjectUserDataManagerExtensions
    {
        /// <summary>
        /// If this key changes, previously saved settings are no longer read and users get the
        /// defaults again.
        /// </summary>
        private const string ManualTraceRoutingSettingsKey = "TraceRoutingSettingsV2";

        public static ManualTraceRoutingSettings GetManualTraceRoutingSettings(this IConcurrentProjectUserDataManager userDataManager)
        {
            Guard.ThrowIf.Argument.IsNull(userDataManager, nameof(userDataManager));

            // A missing entry yields a new instance that carries its initializer defaults.
            return userDataManager.GetProjectData<ManualTraceRoutingSettings>(ManualTraceRoutingSettingsKey) ??
                   new ManualTraceRoutingSettings();
        }

        public static void SetManualTraceRoutingSettings(this IConcurrentProjectUserDataManager userDataManager, ManualTraceRoutingSettings settings)
        {
            Guard.ThrowIf.Argument.IsNull(settings, nameof(settings));
            Guard.ThrowIf.Argument.IsNull(userDataManager, nameof(userDataManager));

            userDataManager.SetProjectData(ManualTraceRoutingSettingsKey, settings);
        }
    }
}
