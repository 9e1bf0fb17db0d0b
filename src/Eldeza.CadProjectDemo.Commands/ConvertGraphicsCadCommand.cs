/*
 * Registers a modal CAD command named ELDEZA_CONVERT_GRAPHICS in the ELDEZA_COMMON group. When
 * invoked, it sends one ConvertGraphicsCommand through the repository commands client. It ignores
 * the environment provider and the current document, and it returns an already completed CadTask
 * right after the send.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.Editor.Basic.Events;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;
using Resources = Eldeza.CadProjectDemo.Commands.Resources.Strings;

namespace Eldeza.CadProjectDemo.Commands;

[ProjectCadCommand(
    "ELDEZA_COMMON",
    "ELDEZA_CONVERT_GRAPHICS",
    typeof(ConvertGraphicsDescriptionProvider),
    ModalCadCommandType.Modal)]
internal sealed partial class ConvertGraphicsCadCommand : IProjectCommand
{
    /// <summary>
    /// Kept from the constructor, which throws on null.
    /// </summary>
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;

    /// <inheritdoc />
    public ConvertGraphicsCadCommand(IConcurrentRepositoryCommandsClient commandsClient)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
        _commandsClient = commandsClient;
    }

    public CadTask InvokeAsync(CadCommandEnvironmentProvider provider, CadDocumentCookie currentDocument)
    {
        _commandsClient.SendCommand(new ConvertGraphicsCommand());

        return CadTask.CompletedTask;
    }
}
