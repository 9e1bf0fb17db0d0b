/*
 * Holds the string keys for stored user data: default new-project directory, last opened projects,
 * default server URL, and product settings window settings.
 */
namespace Eldeza.ProjectExplorer.UserData
{
    internal static class UserDataParameterNames
    {
        public const string DefaultNewProjectDirectoryKey = "DefaultNewProjectDirectory";

        public const string LastOpenedProjectsKey = "LastOpenedProjects";

        public const string DefaultServerUrlKey = "DefaultServerUrl";

        public const string ProductSettingsWindowSettingsKey = "ProductSettingsWindowSettings";
    }
}
