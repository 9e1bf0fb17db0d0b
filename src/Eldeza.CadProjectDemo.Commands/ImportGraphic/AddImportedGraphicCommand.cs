/*
 * Acts as the project-document CAD command that adds imported graphic to a product. The
 * constructor hands the file importer and the edit validator to the base command and keeps the
 * concurrent repository client. ProcessImportResult turns one import result into one
 * AddTransformedMeshesCommand and sends it through that client.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadPlatform;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.Import.Commands;
using Eldeza.Mesh;
using Eldeza.RepositoryCommands;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Commands;

namespace Eldeza.CadProjectDemo.Commands.ImportGraphic;

/// <summary>
/// Команда добавления графики.
/// </summary>
[ProjectDocumentCadCommand(
    "ELDEZA_COMMON",
    "ELDEZA_IMPORT_GRAPHIC",
    typeof(ImportGraphicCommandDescriptionProvider),
    ModalCadCommandType.Unspecified)]
public sealed class AddImportedGraphicCommand : ImportGraphicCommandBase
{
    /// <summary>
    /// Client through which the mesh command is sent; it is set once in the constructor and a null
    /// value throws there.
    /// </summary>
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;

    /// <summary>
    /// Создает объект типа <see cref="AddImportedGraphicCommand"/>.
    /// </summary>
    /// <param name="graphicImporterFromFile">Загрузчик графики, который импортирует графику из файла.</param>
    /// <param name="commandsClient">Клиент для отправки команд.</param>
    /// <param name="validator">Валидатор для проверки можно ли редактировать проект.</param>
    public AddImportedGraphicCommand(
        IGraphicImporterFromFile graphicImporterFromFile,
        IConcurrentRepositoryCommandsClient commandsClient,
        IConcurrentModelProjectDocumentCommandExecutionValidator validator)
        : base(
              graphicImporterFromFile,
              validator)
    {
        Guard.ThrowIf.Argument.IsNull(validator);
        Guard.ThrowIf.Argument.IsNull(graphicImporterFromFile);
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        _commandsClient = commandsClient;
    }

    /// <inheritdoc />
    protected override void ProcessImportResult(
        CadEnvironment environment,
        ProjectDocumentCommandParameters parameters,
        GraphicImportResult importedGraphic)
    {
        Guard.ThrowIf.Argument.IsNull(parameters);
        Guard.ThrowIf.Argument.IsNull(importedGraphic);

        // The command carries the target product taken from the command parameters, together with
        // the imported view and its parametric models, so all meshes of one import go out in a
        // single command.
        var addTransformedMeshesCommand = new AddTransformedMeshesCommand(
            parameters.ProductId,
            importedGraphic.GraphicView,
            importedGraphic.ParametricModels);

        // Nothing from this call is awaited or inspected, so the method returns once the command
        // is handed to the client.
        _commandsClient.SendCommand(addTransformedMeshesCommand);
    }
}
