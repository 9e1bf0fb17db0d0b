using System;
using System.IO;
using System.Reflection;

namespace Eldeza.Application
{
    /// <summary>
    /// Reads name and version from the product's assembly attributes and places the product's data
    /// in its own folder under the given application data folder.
    /// </summary>
    public sealed class ApplicationInformation : IApplicationInformation
    {
        private const string CommonFolderName = "common";

        public ApplicationInformation(string applicationDataFolder)
        {
            ArgumentNullException.ThrowIfNull(applicationDataFolder);

            var assembly = typeof(ApplicationInformation).Assembly;
            ProductName = assembly.GetCustomAttribute<AssemblyProductAttribute>()?.Product
                          ?? assembly.GetName().Name
                          ?? nameof(Eldeza);
            ProductVersion = assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion
                             ?? assembly.GetName().Version?.ToString()
                             ?? string.Empty;
            BranchVersion = GetBranchVersion(ProductVersion);
            LocalAppDataFolder = Path.Combine(applicationDataFolder, ProductName);
        }

        public string ProductName { get; }

        public string ProductVersion { get; }

        public string BranchVersion { get; }

        public string LocalAppDataFolder { get; }

        public string GetCommonSettingsFolder() => Path.Combine(LocalAppDataFolder, CommonFolderName);

        /// <summary>
        /// The label after the numeric version ("-rev5678" gives "rev5678", "+abc" gives "abc").
        /// </summary>
        private static string GetBranchVersion(string productVersion)
        {
            var separator = productVersion.IndexOfAny(new[] { '-', '+' });
            return separator >= 0 && separator < productVersion.Length - 1
                ? productVersion.Substring(separator + 1)
                : productVersion;
        }
    }
}
