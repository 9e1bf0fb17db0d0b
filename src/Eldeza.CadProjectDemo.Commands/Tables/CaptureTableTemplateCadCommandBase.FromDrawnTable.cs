/*
 * Captures a table drawn in the current CAD document as a table template and stores it against a
 * product, using a repository command that a derived class supplies. InvokeAsync runs the steps in
 * a fixed order. It pops the menu parameters that name the target profile, has the user pick one
 * entity, opens that entity read-only as a table and snapshots it. It then rejects unsupported
 * section layouts, converts the snapshot and executes the command. Each failing step publishes an
 * error notification, or simply returns, without writing anything.
 */
using Eldeza.CadCommands;
using Eldeza.Notification;
using Eldeza.RepositoryCommands.Client;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.StringFormatUtils;
using Eldeza.ModelsRepository.BasicData.Tables;
using System.Diagnostics.CodeAnalysis;
using Prisarix.CadInterop.Objects.Primitives;
using Eldeza.CadTableView;
using Eldeza.CadPlatform;
using Prisarix.CadInterop.Objects.Primitives.Table;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.CadProjectDemo.Commands.Tables;

internal abstract class CaptureTableTemplateCadCommandBase : IProjectCommand
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IConcurrentMenuCommandParametersManager _parametersManager;
    private readonly IConcurrentEventPublisher _eventPublisher;

    protected abstract IFallibleRepositoryCommand<EmptyOutput> CreateSetTemplateCommand(
        ProductId productId,
        TableTemplate template);

    protected CaptureTableTemplateCadCommandBase(IConcurrentRepositoryCommandsClient commandsClient, IConcurrentMenuCommandParametersManager parametersManager, IConcurrentEventPublisher eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(parametersManager);
        Guard.ThrowIf.Argument.IsNull(commandsClient);

        _commandsClient = commandsClient;
        _parametersManager = parametersManager;
        _eventPublisher = eventPublisher;
    }

    public async CadTask InvokeAsync(CadCommandEnvironmentProvider provider, CadDocumentCookie currentDocument)
    {
        Guard.ThrowIf.Argument.IsNull(currentDocument);
        Guard.ThrowIf.Argument.IsNull(provider);

        // Popping consumes the parameters for this run. When none are waiting, the user is told
        // that no profile is selected.
        if (!_parametersManager.TryPopParameters(out CaptureTableTemplateCadCommandParameters parameters))
        {
            _eventPublisher.PublishNotification(Strings.NoTableViewProfileSelected, NotificationLevel.Error);
            return;
        }

        if (!TryCaptureSampleTable(provider, currentDocument, out McTableSnapshot? snapshot))
            return;

        if (!TryCreateTemplate(snapshot, out TableTemplate? template))
            return;

        IFallibleRepositoryCommand<EmptyOutput> command = CreateSetTemplateCommand(parameters.TableViewProfileId, template);

        // The method resumes on the CAD thread before the result is handled.
        var result = await _commandsClient.ExecuteCommandAsync(command)
            .ContinueOnCadThread();

        // Only the error branch is acted on, and a successful EmptyOutput is discarded.
        result.TryGetAndHandleCommandOutput(error =>
        {
            _eventPublisher.PublishNotification(error, NotificationLevel.Error);
        }, out _);
    }

    private bool TryCaptureSampleTable(CadCommandEnvironmentProvider provider, CadDocumentCookie currentDocument, [NotNullWhen(true)] out McTableSnapshot? snapshot)
    {
        snapshot = null;
        ObjectId tableId = default;
        // Cancelling or picking nothing ends capture without a notification.
        if (!currentDocument.SelectionSetManager.SelectOneTopLevelEntity(Strings.SelectSampleTable, ref tableId))
            return false;

        IMcTable? openedTable;
        CadEnvironment cadEnvironment = provider.CadEnvironment;
        // Opening as IMcTable fails for any entity that is not a table.
        if (!cadEnvironment.OpenCadObjectService.TryOpen(tableId, OpenMode.ForRead, out openedTable))
        {
            _eventPublisher.PublishNotification(Strings.SelectedEntityIsNotTable, NotificationLevel.Error);
            return false;
        }

        // The snapshot is taken while the opened table's cookie is in scope, and only the snapshot
        // is used after the block.
        using (CadObjectCookie<IMcTable> openedTableCookie = openedTable.ToCookie())
        {
            snapshot = provider.CadEnvironment.McTableSnapshots.Capture(currentDocument.Database, openedTable);
        }
        return true;
    }

    private bool TryCreateTemplate(McTableSnapshot snapshot, [NotNullWhen(true)] out TableTemplate? template)
    {
        template = null;

        // Layout checks run before conversion, so an unsupported layout gets its own message
        // instead of the generic no-data-rows one.
        string? unsupportedLayout = UnsupportedLayoutWarning(snapshot);
        if (unsupportedLayout != null)
        {
            _eventPublisher.PublishNotification(unsupportedLayout, NotificationLevel.Error);
            return false;
        }
        if (!TableTemplateFromCadConverter.TryConvert(snapshot, out template))
        {
            _eventPublisher.PublishNotification(Strings.SampleTableHasNoDataRowsOrColumns, NotificationLevel.Error);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Report and summary kinds are tested first, so HasMisplacedHeaderOrFooter never passes them
    /// to PlaceInTable, which throws for them.
    /// </summary>
    private static string? UnsupportedLayoutWarning(McTableSnapshot snapshot)
    {
        if (HasReportSection(snapshot.Sections))
            return Strings.SampleTableHasReportSections;

        if (HasMisplacedHeaderOrFooter(snapshot.Sections))
            return Strings.SampleTableHasMisplacedHeaderOrFooter;

        return null;
    }

    private static bool HasReportSection(IReadOnlyList<McTableSectionSnapshot> sections)
    {
        foreach (McTableSectionSnapshot section in sections)
        {
            switch (section.Kind)
            {
                case McTableSectionType.FirstSummary:
                case McTableSectionType.LastSummary:
                case McTableSectionType.Summary:
                case McTableSectionType.Report:
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Places must never decrease. Header, Data, FirstFooter, Footer gives 0, 0, 2, 1, and at index
    /// 3 the check 1 &lt; 2 returns true. Title, Data, Footer, LastFooter gives 0, 0, 1, 2 and
    /// passes. Zero or one section returns false.
    /// </summary>
    private static bool HasMisplacedHeaderOrFooter(IReadOnlyList<McTableSectionSnapshot> sections)
    {
        for (int index = 1; index < sections.Count; index++)
        {
            if (PlaceInTable(sections[index].Kind) < PlaceInTable(sections[index - 1].Kind))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Titles, headers and data share place 0, so their order among themselves is not checked.
    /// Footer must come before FirstFooter and LastFooter, and any unlisted kind throws.
    /// </summary>
    private static int PlaceInTable(McTableSectionType kind) => kind switch
    {
        McTableSectionType.FirstTitle or McTableSectionType.SecondTitle or McTableSectionType.FirstHeader or McTableSectionType.Header or McTableSectionType.LastHeader or McTableSectionType.Data => 0,
        McTableSectionType.Footer => 1,
        McTableSectionType.FirstFooter or McTableSectionType.LastFooter => 2,
        _ => throw new ArgumentOutOfRangeException(nameof(kind), kind, null)
    };
}
