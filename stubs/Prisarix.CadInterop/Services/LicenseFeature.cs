// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a licence feature the host's protection service is asked for.
using System;

namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// A protected feature: its name and version.
    /// </summary>
    public sealed class LicenseFeature
    {
        public LicenseFeature(string featureName, string versionName)
        {
            FeatureName = featureName ?? throw new ArgumentNullException(nameof(featureName));
            VersionName = versionName ?? throw new ArgumentNullException(nameof(versionName));
        }

        public string FeatureName { get; }

        public string VersionName { get; }
    }
}
