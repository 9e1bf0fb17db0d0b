// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the plug-in's description handed to the host's protection service.
using System;

namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Product name, version, icon and build that the host shows with the licence.
    /// </summary>
    public sealed class ApplicationInformation
    {
        public ApplicationInformation(string productName, string productVersion, object? icon, string buildVersion)
        {
            ProductName = productName ?? throw new ArgumentNullException(nameof(productName));
            ProductVersion = productVersion ?? throw new ArgumentNullException(nameof(productVersion));
            Icon = icon;
            BuildVersion = buildVersion ?? throw new ArgumentNullException(nameof(buildVersion));
        }

        public string ProductName { get; }

        public string ProductVersion { get; }

        public object? Icon { get; }

        public string BuildVersion { get; }
    }
}
