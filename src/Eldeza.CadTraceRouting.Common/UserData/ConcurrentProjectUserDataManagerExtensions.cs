/*
 * Stores and loads a project's list of recently used trace product ids as project user data under
 * a single fixed key. Writes always save a List<ProductId>, which is the type reads ask for, so
 * the two methods stay compatible.
 */
using Eldeza.Infrastructure.Model.UserData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.CadTraceRouting.Common.UserData
{
    public static class ConcurrentProjectUserDataManagerExtensions
    {
        /// <summary>
        /// Both methods use this key. If it changes, earlier saved lists are no longer found, and
        /// GetRecentTraceProducts returns an empty array for them.
        /// </summary>
        private const string RecentTraceProductsKey = "RecentTraceProductsV2";

        public static IReadOnlyList<ProductId> GetRecentTraceProducts(
            this IConcurrentProjectUserDataManager projectUserDataManager)
        {
            Guard.ThrowIf.Argument.IsNull(projectUserDataManager, nameof(projectUserDataManager));

            var recent = projectUserDataManager.GetProjectData<List<ProductId>>(RecentTraceProductsKey);
            if (recent == null)
            {
                // When nothing is stored, the method returns an empty array rather than null, so
                // callers can iterate the result directly.
                return Array.Empty<ProductId>();
            }

            return recent;
        }

        public static void SetRecentTraceProducts(
            this IConcurrentProjectUserDataManager userDataManager,
            IReadOnlyList<ProductId> recent)
        {
            Guard.ThrowIf.Argument.IsNull(userDataManager, nameof(userDataManager));
            Guard.ThrowIf.Argument.IsNull(recent, nameof(recent));

            // ToList turns any IReadOnlyList into the concrete List<ProductId> type that
            // GetProjectData is asked for on read.
            userDataManager.SetProjectData(RecentTraceProductsKey, recent.ToList());
        }
    }
}
