/*
 * Reads and writes two remembered source directories in the project-level user data of an
 * IConcurrentProjectUserDataManager. Each getter and setter pair shares one key, so a value stored
 * by SetRecentImportedComponentsDirectory is what GetRecentComponentsSourceDirectory reads back,
 * and the custom-options pair works the same way.
 */
using Eldeza.Infrastructure.Model.UserData;

namespace Eldeza.CadProjectDemo.Commands.UserData;

internal static class ConcurrentUserDataManagerExtensions
{
    public static string? GetRecentComponentsSourceDirectory(this IConcurrentProjectUserDataManager userDataManager)
    {
        Guard.ThrowIf.Argument.IsNull(userDataManager);

        return userDataManager.GetProjectData<string>("RecentComponentsSourceDirectory");
    }

    public static void SetRecentImportedComponentsDirectory(this IConcurrentProjectUserDataManager userDataManager, string value)
    {
        Guard.ThrowIf.Argument.IsNull(userDataManager);
        // A null value is rejected before anything is stored, so these setters cannot write null
        // under either key.
        Guard.ThrowIf.Argument.IsNull(value);

        userDataManager.SetProjectData("RecentComponentsSourceDirectory", value);
    }

    public static string? GetRecentCustomOptionsSourceDirectory(this IConcurrentProjectUserDataManager userDataManager)
    {
        Guard.ThrowIf.Argument.IsNull(userDataManager);

        return userDataManager.GetProjectData<string>("RecentCustomOptionsSourceDirectory");
    }

    public static void SetRecentImportedCustomOptionsDirectory(this IConcurrentProjectUserDataManager userDataManager, string value)
    {
        Guard.ThrowIf.Argument.IsNull(userDataManager);
        Guard.ThrowIf.Argument.IsNull(value);

        userDataManager.SetProjectData("RecentCustomOptionsSourceDirectory", value);
    }
}
