/*
 * Implements a CAD command that replaces the graphic of a user-picked top-level instance with a
 * mesh imported from a file. The base class performs the import; ProcessImportResult then asks the
 * user for the target, takes the first imported entity, converts its faces to indices and sends
 * one ReplaceGraphicWithImportedCommand to the repository commands client.
 */
using System.Linq;
using Prisarix.Common.Guard;
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadPlatform;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadViewDocuments;
using Eldeza.Import.Commands;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Mesh;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Commands;

namespace Eldeza.CadProjectDemo.Commands.ImportGraphic;

/// <summary>
/// Registers the command with the ids ELDEZA_COMMON and ELDEZA_REPLACE_GRAPHIC_WITH_IMPORTED,
/// taking its description from ReplaceGraphicWithImportedCommandDescriptionProvider.
/// </summary>
[ProjectDocumentCadCommand("ELDEZA_COMMON", "ELDEZA_REPLACE_GRAPHIC_WITH_IMPORTED", typeof(ReplaceGraphicWithImportedCommandDescriptionProvider), ModalCadCommandType.Unspecified)]
public sealed class ReplaceGraphicWithImportedCadCommand : ImportGraphicCommandBase
{
#region Dependencies

    private readonly IConcurrentRepositoryCommandsClient _commandsClient;

#endregion


#region Constructors

    public ReplaceGraphicWithImportedCadCommand(IGraphicImporterFromFile graphicImporterFromFile,
                                                IConcurrentRepositoryCommandsClient commandsClient,
                                                IConcurrentModelProjectDocumentCommandExecutionValidator validator)
        : base(graphicImporterFromFile, validator)
    {
        ThrowIf.Argument.IsNull(validator);
        ThrowIf.Argument.IsNull(graphicImporterFromFile);
        ThrowIf.Argument.IsNull(commandsClient);

        _commandsClient = commandsClient;
    }

#endregion


#region Base ImportGraphicCommandBase implementation

    protected override void ProcessImportResult(CadEnvironment environment,
                                                ProjectDocumentCommandParameters parameters,
                                                GraphicImportResult importedGraphic)
    {
        ThrowIf.Argument.IsStructNotInitialized(environment.IsInitialized);
        ThrowIf.Argument.IsNull(importedGraphic);
        ThrowIf.Argument.IsNull(parameters);

        // Selection comes before any use of the import, so a failed pick ends the command with
        // nothing sent.
        if (!TrySelectMeshForReplacement(environment, parameters, out var meshId))
        {
            return;
        }

        // Only one entity is used; when there are more, the user is told that just the first was
        // imported.
        if (importedGraphic.GraphicView.Entities.Count > 1)
        {
            environment.InputManager.Print(Strings.FirstGraphicImported);
        }

        var importedShellEntity = importedGraphic.GraphicView.Entities.First().Entity;

        // Copies the mesh record, replacing only Faces with the result of CreateIndices on the
        // original faces.
        var mesh = importedShellEntity.Mesh with {  Faces = importedShellEntity.Mesh.Faces.CreateIndices()};

        _commandsClient.SendCommand(new ReplaceGraphicWithImportedCommand(mesh, importedShellEntity.Color, meshId));
    }

#endregion


#region Implementation

    private bool TrySelectMeshForReplacement(CadEnvironment environment,
                                             ProjectDocumentCommandParameters parameters,
                                             out ProductInstanceId meshId)
    {
        if (parameters.Document.TrySelectTopLevelInstanceEntityWithInnerSingleDrawableFamily<IStaticGraphicBase>(environment.OpenCadObjectService, Strings.SelectGraphicsForReplacement, out var graphicInstance)
           )
        {
            // The selected instance's id becomes the target passed on to the replace command.
            meshId = new ProductInstanceId(graphicInstance.Id);

            return true;
        }

        // Empty only fills the out parameter; callers check the return value instead.
        meshId = ProductInstanceId.Empty;
        return false;
    }

#endregion
}
