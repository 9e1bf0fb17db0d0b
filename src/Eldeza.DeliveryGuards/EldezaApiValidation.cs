using System;
using System.ComponentModel;
using Microsoft.CodeAnalysis.Diagnostics;

namespace Eldeza.DeliveryGuards
{
    /// <summary>
    /// The Eldeza.Api publication gate.  Ordinary builds do not define the switch and produce no
    /// validation artifact; only builds that set the validation build property ask for the marker,
    /// optionally stamped with the run identifier.
    /// </summary>
    [Localizable(false)]
    internal static class EldezaApiValidation
    {
        /// <summary>
        /// Global options carry MSBuild properties under the "build_property." prefix, so the build
        /// sets this as EldezaApiValidation.
        /// </summary>
        private const string BuildPropertyName = "build_property.EldezaApiValidation";

        private const string RunStampPropertyName = "build_property.EldezaApiGuardRun";

        public static bool IsEnabled(AnalyzerOptions options)
            => IsEnabled(options.AnalyzerConfigOptionsProvider);

        /// <summary>
        /// Only the value "true" in any casing enables validation; a missing property, "1" or "yes"
        /// leaves it off.
        /// </summary>
        public static bool IsEnabled(AnalyzerConfigOptionsProvider optionsProvider)
            => optionsProvider.GlobalOptions.TryGetValue(BuildPropertyName, out var value)
                && string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Blank or whitespace-only stamps read as absent; a stamp like " r42 " comes back as
        /// "r42".
        /// </summary>
        public static string? FindRunStamp(AnalyzerConfigOptionsProvider optionsProvider)
            => optionsProvider.GlobalOptions.TryGetValue(RunStampPropertyName, out var value) &&
                !string.IsNullOrWhiteSpace(value)
                ? value.Trim()
                : null;
    }
}
