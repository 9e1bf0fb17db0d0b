/*
 * Captures a stamp table template for a profile product. It reuses the base flow for taking
 * parameters, building the template, executing the command and reporting errors. It differs from
 * the plain variant only in the repository command it creates. That command also carries the
 * marker cells captured from the same template, alongside the product id and the template itself.
 */
using Eldeza.CadCommands.Attributes;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.CadTableView;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Commands;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Editor.Basic.Events.Documentation;

namespace Eldeza.CadProjectDemo.Commands.Tables;

/// <summary>
/// Штамповый шаблон таблицы.
/// </summary>
[ProjectCadCommand("ELDEZA_COMMON", "ELDEZA_CAPTURE_STAMP_TABLE_TEMPLATE", typeof(CaptureTableTemplateCommandDescriptionProvider), ModalCadCommandType.Transparent)]
internal sealed class CaptureStampTableTemplateCadCommand : CaptureTableTemplateCadCommandBase
{
    /// <inheritdoc/>
    public CaptureStampTableTemplateCadCommand(
        IConcurrentRepositoryCommandsClient commandsClient,
        IConcurrentMenuCommandParametersManager parametersManager,
        IConcurrentEventPublisher eventPublisher) :
        base(commandsClient, parametersManager, eventPublisher)
    {
        // The base constructor has already run the same null checks before this body executes.
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        Guard.ThrowIf.Argument.IsNull(parametersManager, nameof(parametersManager));
        Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
    }

    protected override IFallibleRepositoryCommand<EmptyOutput> CreateSetTemplateCommand(ProductId productId, TableTemplate template)
    {
        Guard.ThrowIf.Argument.IsNull(template, nameof(template));

        // The marker cells come from the same template instance that is stored, so both parts of
        // the command describe one capture.
        return new SetStampTableTemplateCommand(productId, template, StampTemplateMarkerCellCapture.Capture(template));
    }
}
