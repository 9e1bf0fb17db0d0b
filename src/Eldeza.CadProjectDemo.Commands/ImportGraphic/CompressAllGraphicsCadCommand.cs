/*
 * Defines a modal, project-level CAD command that asks the repository to compress all graphic
 * primitives. Invoking it executes one CompressAllGraphicsCommand through the concurrent client
 * and awaits it before returning.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.Import.Commands;
using Eldeza.RepositoryCommands;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadProjectDemo.Commands.ImportGraphic;

/// <summary>
/// Команда для сжатия всех графических примитивов.
/// </summary>
[ProjectCadCommand(
    "ELDEZA_COMMON",
    "ELDEZA_COMPRESS_GRAPHICS",
    typeof(CompressAllGraphicsCommandDescriptionProvider),
    ModalCadCommandType.Modal)]
public sealed class CompressAllGraphicsCadCommand : IProjectCommand
{
    /// <summary>
    /// Client that executes the compression command; it is required and set once.
    /// </summary>
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;

    /// <summary>
    /// Создает объект типа <see cref="CompressAllGraphicsCadCommand"/>.
    /// </summary>
    /// <param name="commandsClient">Клиент для выполнения команд.</param>
    public CompressAllGraphicsCadCommand(IConcurrentRepositoryCommandsClient commandsClient)
    {
        // A null client throws here, at construction. InvokeAsync ignores both its provider and
        // its document, awaits the repository task, and resumes on the CAD thread afterwards.
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        _commandsClient = commandsClient;
    }

    /// <inheritdoc />
    public async CadTask InvokeAsync(CadCommandEnvironmentProvider provider, CadDocumentCookie currentDocument)
        => await _commandsClient.ExecuteCommandAsync(new CompressAllGraphicsCommand()).ContinueOnCadThread();
}
