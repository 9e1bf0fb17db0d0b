/*
 * Reports each documentation sheet that has more than one main stamp as an ongoing error
 * notification, with one instance per project lifetime scope. The base class does the comparing
 * and showing. Entries are keyed by the sheet's data object id, with the sheet name as the data.
 * Renaming a flagged sheet therefore replaces its notification through the base string equality
 * check.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Eldeza.ProjectErrorsNotification.Resources;

namespace Eldeza.ProjectErrorsNotification;

[CallLogger]
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentSeveralMainStampsNotifier :
    ConcurrentIncorrectProductsNotifier<string, ProjectSheetsWithSeveralMainStampsData>
{
    public ConcurrentSeveralMainStampsNotifier([DisallowNull] IConcurrentClientRepository clientRepository,
        [DisallowNull] IConcurrentNotificationLog notificationLog) : base(clientRepository, notificationLog)
    {
        Guard.ThrowIf.Argument.IsNull(clientRepository);
        Guard.ThrowIf.Argument.IsNull(notificationLog);
    }

    protected override IReadOnlyDictionary<RepositoryObjectId, string> GetIncorrectProducts(
        [DisallowNull] IConcurrentClientRepository clientRepository)
    {
        Guard.ThrowIf.Argument.IsNull(clientRepository);

        var incorrectProducts = new Dictionary<RepositoryObjectId, string>();
        // Sets whose data is not available are skipped, so their sheets count as correct until a
        // later cache change. Dictionary.Add throws if the same sheet id appears twice across the
        // sets.
        foreach (var data in clientRepository.GetProjectSheetsWithSeveralMainStampsData().Sets)
        {
            if (!data.TryGetData(out var sheetsWithSeveralMainStampsData)) continue;

            foreach (var sheetWithSeveralMainStamps in sheetsWithSeveralMainStampsData.Sheets)
            {
                incorrectProducts.Add(sheetWithSeveralMainStamps.SheetId.DataObjectId,
                    sheetWithSeveralMainStamps.Name);
            }
        }

        return incorrectProducts;
    }

    protected override string GetMessage([DisallowNull] string sheetName)
    {
        Guard.ThrowIf.Argument.IsNull(sheetName);

        // The sheet name is the only input to the message text.
        return Strings.DocumentationSheetContainsSeveralMainStamps(sheetName);
    }
}
