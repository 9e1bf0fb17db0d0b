/*
 * Captures an ordinary table template for a profile product. It relies on the base command for
 * taking parameters, building the template, executing the command and reporting errors. It
 * supplies only the repository command, which stores the template under the product id. Unlike the
 * stamp variant, no marker cells are captured from the template.
 */
using Eldeza.CadCommands.Attributes;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Commands;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Editor.Basic.Events.Tables;

namespace Eldeza.CadProjectDemo.Commands.Tables;

/// <summary>
/// Обычный шаблон таблицы.
/// </summary>
[ProjectCadCommand("ELDEZA_COMMON", "ELDEZA_CAPTURE_TABLE_TEMPLATE", typeof(CaptureTableTemplateCommandDescriptionProvider), ModalCadCommandType.Transparent)]
internal sealed class CaptureTableTemplateCadCommand : CaptureTableTemplateCadCommandBase
{
    /// <inheritdoc/>
    public CaptureTableTemplateCadCommand(
        IConcurrentRepositoryCommandsClient commandsClient,
        IConcurrentMenuCommandParametersManager parametersManager,
        IConcurrentEventPublisher eventPublisher) :
        base(commandsClient, parametersManager, eventPublisher)
    {
        // These checks repeat the ones the base constructor has already run.
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        Guard.ThrowIf.Argument.IsNull(parametersManager, nameof(parametersManager));
        Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
    }

    protected override IFallibleRepositoryCommand<EmptyOutput> CreateSetTemplateCommand(ProductId productId, TableTemplate template)
    {
        Guard.ThrowIf.Argument.IsNull(template, nameof(template));

        // The command holds only the product id and the template, with no marker-cell data.
        return new SetTableTemplateCommand(productId, template);
    }
}
