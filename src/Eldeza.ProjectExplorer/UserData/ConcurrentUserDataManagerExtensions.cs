/*
 * Typed read and write wrappers over a string-keyed user data store, covering the default
 * new-project directory, the default server URL, the recently opened projects list and the product
 * settings window settings. Each getter and setter pair uses the same literal key. The string
 * getters turn a missing or null entry into an empty string. The recent-projects list is saved as
 * a plain List<string> with a list comparer and read back into a LimitedList with a fixed capacity
 * of 10.
 */
using Eldeza.Infrastructure.Model.UserData;
using Eldeza.ProjectExplorer.ViewsSettings;
using Guard;
using System.Collections.Generic;
using System.Linq;
namespace Eldeza.ProjectExplorer.UserData
{
    internal static class ConcurrentUserDataManagerExtensions
    {
        /// <summary>
        /// Passed as the capacity to both LimitedList constructions below, so a list loaded from
        /// storage and a fresh empty list get the same limit.
        /// </summary>
        private const int LimitedListCapacity = 10;
        /// <summary>
        /// A single comparer instance shared by every SetLastOpenedProjects call instead of one
        /// allocated per call.
        /// </summary>
        private static readonly ListEqualityComparer<string> ListEqualityComparer = new();

        public static string GetDefaultNewProjectDirectory(this IConcurrentUserDataManager userDataManager)
        {
            ThrowIf.Argument.IsNull(userDataManager, nameof(userDataManager));
            
            // Read as nullable so an absent or null entry becomes string.Empty, and callers never
            // receive null.
            return userDataManager.Get<string?>("DefaultNewProjectDirectory") ?? string.Empty;
        }

        public static void SetDefaultNewProjectDirectory(this IConcurrentUserDataManager userDataManager, string value)
        {
            ThrowIf.Argument.IsNull(userDataManager, nameof(userDataManager));
            ThrowIf.Argument.IsNull(value, nameof(value));

            userDataManager.Set("DefaultNewProjectDirectory", value);
        }

        public static string GetDefaultServerUrl(this IConcurrentUserDataManager userDataManager)
        {
            ThrowIf.Argument.IsNull(userDataManager, nameof(userDataManager));

            return userDataManager.Get<string?>("DefaultServerUrl") ?? string.Empty;
        }

        public static void SetDefaultServerUrl(this IConcurrentUserDataManager userDataManager, string value)
        {
            ThrowIf.Argument.IsNull(userDataManager, nameof(userDataManager));
            ThrowIf.Argument.IsNull(value, nameof(value));

            userDataManager.Set("DefaultServerUrl", value);
        }

        public static LimitedList<string> GetLastOpenedProjects(this IConcurrentUserDataManager userDataManager)
        {
            ThrowIf.Argument.IsNull(userDataManager, nameof(userDataManager));

            // Read back as List<string>?, the same type SetLastOpenedProjects stores. Null means
            // nothing was saved, and that case yields an empty LimitedList.
            var list = userDataManager.Get<List<string>?>("LastOpenedProjects");
            if (null != list)
                return new(list, LimitedListCapacity);
            
            return new(LimitedListCapacity);
        }

        public static void SetLastOpenedProjects(this IConcurrentUserDataManager userDataManager, LimitedList<string> value)
        {
            ThrowIf.Argument.IsNull(userDataManager, nameof(userDataManager));
            ThrowIf.Argument.IsNull(value, nameof(value));

            // ToList stores a plain List<string>, which is the type GetLastOpenedProjects reads
            // back, instead of the LimitedList itself.
            userDataManager.Set("LastOpenedProjects", value.ToList(), ListEqualityComparer);
        }

        public static ProductSettingsWindowSettings GetProductSettingsWindowSettings(this IConcurrentUserDataManager userDataManager)
        {
            ThrowIf.Argument.IsNull(userDataManager, nameof(userDataManager));

           // Unlike the string getters, there is no fallback here: whatever Get returns for this
           // key is passed straight to the caller.
           return userDataManager.Get<ProductSettingsWindowSettings>("ProductSettingsWindowSettings");
        }

        public static void SetProductSettingsWindowSettings(this IConcurrentUserDataManager userDataManager, ProductSettingsWindowSettings value)
        {
            ThrowIf.Argument.IsNull(userDataManager, nameof(userDataManager));
            ThrowIf.Argument.IsNull(value, nameof(value));

            userDataManager.Set("ProductSettingsWindowSettings", value);
        }
    }
}
