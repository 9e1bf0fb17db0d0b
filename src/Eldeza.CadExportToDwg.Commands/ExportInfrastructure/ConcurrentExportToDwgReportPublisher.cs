/*
 * Turns an export report into one warning notification, and publishes nothing when the report has
 * no problems. Each AddRecord helper checks one kind of problem and appends at most one "- title[:
 * details]" line, though unavailable tables add one line per reason. The order of calls in
 * TryGetWarningMessage fixes the order of lines in the message. A header line goes first, and
 * lines are joined with Environment.NewLine. Name lists are sorted with a case-insensitive natural
 * comparer, so "View2" comes before "View10".
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadExportToDwg.Commands.Resources;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.Tables;
using Eldeza.Notification;
using NaturalSort.Extension;
using Prisarix.StructLinq;

namespace Eldeza.CadExportToDwg.Commands.ExportInfrastructure;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentExportToDwgReportPublisher : IConcurrentExportToDwgReportPublisher
{
    private const string RecordLinePrefix = "- ";

    private const string RecordDetailsSeparator = ": ";

    private const string DetailsSeparator = "; ";

    /// <summary>
    /// Shared by every sort here, so all name lists in one message follow the same order.
    /// </summary>
    private static readonly NaturalSortComparer NameComparer = new(StringComparison.OrdinalIgnoreCase);

    private readonly IConcurrentEventPublisher _eventPublisher;

    public ConcurrentExportToDwgReportPublisher(IConcurrentEventPublisher eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        _eventPublisher = eventPublisher;
    }

    public void PublishIfHasProblems(ExportToDwgReport report)
    {
        Guard.ThrowIf.Argument.IsNull(report, nameof(report));
        // The out message is only used when it was built, so a clean report publishes no event.
        if (TryGetWarningMessage(report, out var warning))
        {
            _eventPublisher.PublishNotification(warning, NotificationLevel.Warning);
        }
    }

    private static bool TryGetWarningMessage(ExportToDwgReport report, out string warning)
    {
        var records = new List<string>();
        AddRecordIfDataBuildFailed(records, report);
        AddRecordIfClipReferencesWithoutSourceViewDataWereMet(records, report);
        AddRecordIfSourceViewsNotExported(records, report);
        AddRecordIfNestedClipReferencesWereMet(records, report);
        AddRecordsIfUnavailableTablesWereMet(records, report);
        AddRecordIfTablesNotExported(records, report);
        AddRecordIfProxyEntitiesWereMet(records, report);

        // An empty list means no helper found a problem, and the header alone is never sent.
        if (records.Count == 0)
        {
            warning = string.Empty;
            return false;
        }

        // For two records the result is the header, then "- A: x; y", then "- B", each on its own
        // line.
        warning = string.Join(Environment.NewLine, records.Prepend(Strings.ExportToDwgReportHeader));
        return true;
    }

    private static void AddRecordIfClipReferencesWithoutSourceViewDataWereMet(
        List<string> records,
        ExportToDwgReport report)
    {
        if (report.MetClipReferencesWithoutSourceViewDataCount == 0)
        {
            return;
        }

        // A count is shown instead of names because this record has only a number to report.
        var text = report.MetClipReferencesWithoutSourceViewDataCount.ToString(CultureInfo.CurrentCulture);
        records.Add(FormatRecord(Strings.ClipReferencesWithoutSourceViewData, new[] { text }));
    }

    private static void AddRecordIfSourceViewsNotExported(List<string> records, ExportToDwgReport report)
    {
        if (report.NotExportedSourceViewNames.Count == 0)
        {
            return;
        }

        // The names are sorted but not made distinct, unlike table names.
        var sourceViewNamesSortedByName = report.NotExportedSourceViewNames.AsEnumerable().OrderBy(
                sourceViewName => sourceViewName,
                NameComparer)
            .ToList();
        records.Add(FormatRecord(Strings.SourceViewsNotExported, sourceViewNamesSortedByName));
    }

    private static void AddRecordIfNestedClipReferencesWereMet(List<string> records, ExportToDwgReport report)
    {
        if (report.MetNestedClipReferencesCountBySourceViewName.Count == 0)
        {
            return;
        }

        // Each pair is shown as "name (count)", e.g. "Plan 2 (3); Plan 10 (1)".
        var detailsSortedByName = report.MetNestedClipReferencesCountBySourceViewName.AsEnumerable()
            .OrderBy(pair => pair.Key, NameComparer)
            .Select(pair => $"{pair.Key} ({pair.Value})")
            .ToList();
        records.Add(FormatRecord(Strings.NestedClipReferencesNotExported, detailsSortedByName));
    }

    private static void AddRecordsIfUnavailableTablesWereMet(List<string> records, ExportToDwgReport report)
    {
        // Reasons are walked in enum order, giving one record per reason that has tables. Any enum
        // value missing from the switch below throws once it has a table.
        foreach (var reason in Enum.GetValues<PlacedTableUnavailableReason>())
        {
            var tableNames = ToDistinctNamesSortedByName(report.MetUnavailableTables.AsEnumerable()
                .Where(unavailableTable => unavailableTable.Reason == reason)
                .Select(unavailableTable => unavailableTable.TableName));
            if (tableNames.Count == 0)
            {
                continue;
            }

            records.Add(FormatUnavailableTablesRecord(reason, tableNames));
        }
    }

    private static string FormatUnavailableTablesRecord(
        PlacedTableUnavailableReason reason,
        IReadOnlyCollection<string> tableNames)
    {
        // The SourceViewNotFound record reports only how many distinct tables were affected; the
        // other reasons list their names.
        return reason switch
        {
            PlacedTableUnavailableReason.SourceViewNotFound => FormatRecord(
                Strings.TableSourceViewNotFound,
                new[] { tableNames.Count.ToString(CultureInfo.CurrentCulture) }),
            PlacedTableUnavailableReason.ProfileNotFound => FormatRecord(
                Strings.TableProfileNotFound,
                tableNames),
            PlacedTableUnavailableReason.TemplateNotCaptured => FormatRecord(
                Strings.TableTemplateNotCaptured,
                tableNames),
            PlacedTableUnavailableReason.NoDocumentColumns => FormatRecord(
                Strings.TableNoDocumentColumns,
                tableNames),
            PlacedTableUnavailableReason.DocumentationRegisterNotInSet => FormatRecord(
                Strings.TableDocumentationRegisterNotInSet,
                tableNames),
            PlacedTableUnavailableReason.DocumentationRegisterTemplateNotFound => FormatRecord(
                Strings.TableDocumentationRegisterTemplateNotFound,
                tableNames),
            _ => throw new ArgumentOutOfRangeException(nameof(reason), reason, null)
        };
    }

    private static void AddRecordIfTablesNotExported(List<string> records, ExportToDwgReport report)
    {
        if (report.NotExportedTableNames.Count == 0)
        {
            return;
        }

        var tableNamesSortedByName = ToDistinctNamesSortedByName(report.NotExportedTableNames.AsEnumerable());
        records.Add(FormatRecord(Strings.TablesNotExported, tableNamesSortedByName));
    }

    /// <summary>
    /// Duplicates are removed case-sensitively but sorted case-insensitively, so "Table" and
    /// "table" both stay and sit next to each other.
    /// </summary>
    private static List<string> ToDistinctNamesSortedByName(IEnumerable<string> tableNames)
    {
        return tableNames.Distinct(StringComparer.Ordinal)
            .OrderBy(tableName => tableName, NameComparer)
            .ToList();
    }

    private static void AddRecordIfProxyEntitiesWereMet(List<string> records, ExportToDwgReport report)
    {
        if (report.MetProxyEntitiesCount == 0)
        {
            return;
        }

        // The count goes into a resource formatter instead of FormatRecord, so this line has no
        // details part.
        records.Add($"{RecordLinePrefix}{Strings.ProxyWasFound(report.MetProxyEntitiesCount)}");
    }

    private static void AddRecordIfDataBuildFailed(List<string> records, ExportToDwgReport report)
    {
        if (!report.IsExportDataBuildFailed)
        {
            return;
        }

        // Blank messages are dropped. If all are blank, the record still appears as a bare title
        // because the failure itself is worth reporting.
        var nonEmptyMessages = report.ExportDataBuildMessages
            .Where(message => !string.IsNullOrWhiteSpace(message))
            .ToList();

        records.Add(FormatRecord(Strings.TargetViewDataBuildFailed, nonEmptyMessages));
    }

    /// <summary>
    /// With title "X" and details ["a","b"] this returns "- X: a; b". With no details it returns "-
    /// X" and no trailing separator.
    /// </summary>
    private static string FormatRecord(string recordTitle, IReadOnlyCollection<string> details)
    {
        var result = $"{RecordLinePrefix}{recordTitle}";
        return details.Count == 0
            ? result
            : $"{result}{RecordDetailsSeparator}{string.Join(DetailsSeparator, details)}";
    }
}
