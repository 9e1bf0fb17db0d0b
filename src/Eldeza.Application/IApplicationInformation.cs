namespace Eldeza.Application
{
    /// <summary>
    /// The product's name and version and the folders where it keeps its data.
    /// </summary>
    public interface IApplicationInformation
    {
        string ProductName { get; }

        /// <summary>
        /// The full version text, for example "2.4.1234-rev5678".
        /// </summary>
        string ProductVersion { get; }

        /// <summary>
        /// The branch or revision label of the build; the whole version when it has none.
        /// </summary>
        string BranchVersion { get; }

        /// <summary>
        /// The product's own folder under the application data folder.
        /// </summary>
        string LocalAppDataFolder { get; }

        /// <summary>
        /// The folder for settings shared by all projects.
        /// </summary>
        string GetCommonSettingsFolder();
    }
}
