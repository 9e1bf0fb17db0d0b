/*
 * Extension methods that read and write two user-data entries: a per-project list of recent
 * graphic symbol names and the settings object for the symbol select window. The recent list is
 * stored as a plain List<string> under a fixed key. On read it is wrapped in a LimitedList with a
 * capacity of ten, and on write it is copied back to a List<string>. Every method checks that the
 * manager is not null before it touches storage.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.Infrastructure.Model.UserData;
using Prisarix.Common.Guard;

namespace Eldeza.GraphicSymbol.Gui
{
    namespace UserData
    {
        internal static class ConcurrentUserDataManagerExtensions
        {
            /// <summary>
            /// Capacity shared by the list built from stored data and by the empty fallback, so
            /// both paths give the same limit.
            /// </summary>
            private const int LimitedListCapacity = 10;

            public static LimitedList<string> GetRecentGraphicSymbols(
                this IConcurrentProjectUserDataManager userDataManager)
            {
                Guard.ThrowIf.Argument.IsNull(userDataManager, nameof(userDataManager));

                var recent = userDataManager.GetProjectData<List<string>>(
                    "RecentGraphicSymbolsInProjects");

                // ReSharper disable once ConvertIfStatementToReturnStatement
                if (recent != null)
                {
                    // The stored List<string> is read under the same key that
                    // SetRecentGraphicSymbols writes, so the two methods round-trip.
                    return new LimitedList<string>(recent, LimitedListCapacity);
                }

                // With nothing stored, the result is an empty list rather than null, so callers
                // can add to it directly.
                return new LimitedList<string>(LimitedListCapacity);
            }

            public static void SetRecentGraphicSymbols(this IConcurrentProjectUserDataManager userDataManager,
                LimitedList<string> recent)
            {
                Guard.ThrowIf.Argument.IsNull(userDataManager, nameof(userDataManager));
                Guard.ThrowIf.Argument.IsNull(recent, nameof(recent));
                // ToList copies the items into a List<string>, the same type that
                // GetRecentGraphicSymbols asks for under this key.
                userDataManager.SetProjectData("RecentGraphicSymbolsInProjects", recent.ToList());
            }

            public static GraphicSymbolSelectWindowSettings GetGraphicSymbolSelectWindowSettings(
                this IConcurrentUserDataManager userDataManager)
            {
                Guard.ThrowIf.Argument.IsNull(userDataManager, nameof(userDataManager));
                return userDataManager.Get<GraphicSymbolSelectWindowSettings>(
                    "GraphicSymbolSelectWindowSettings");
            }

            public static void SetGraphicSymbolSelectWindowSettings(this IConcurrentUserDataManager userDataManager,
                GraphicSymbolSelectWindowSettings value)
            {
                Guard.ThrowIf.Argument.IsNull(userDataManager, nameof(userDataManager));
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));

                userDataManager.Set("GraphicSymbolSelectWindowSettings", value, null);
            }
        }
    }
}
