/*
 * Base for project document commands that import one graphic file and hand the result to a
 * subclass. CanExecute defers entirely to the injected validator; InvokeAsync runs the importer
 * with multiple import off, awaits it, and passes the single imported result with the CAD
 * environment to ProcessImportResult.
 */
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Common.Guard;
using Eldeza.CadCommands;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Tasks;
using Prisarix.Extensions;

namespace Eldeza.CadProjectDemo.Commands.ImportGraphic;

[PublicAPI]
public abstract class ImportGraphicCommandBase : IProjectDocumentCommand
{
    private readonly IGraphicImporterFromFile _graphicImporterFromFile;
    private readonly IConcurrentModelProjectDocumentCommandExecutionValidator _validator;

#region Constructors

    protected ImportGraphicCommandBase(IGraphicImporterFromFile graphicImporterFromFile,
                                       IConcurrentModelProjectDocumentCommandExecutionValidator validator)
    {
        ThrowIf.Argument.IsNull(validator);
        ThrowIf.Argument.IsNull(graphicImporterFromFile);

        _graphicImporterFromFile = graphicImporterFromFile;
        _validator = validator;
    }

#endregion


#region Interface IProjectDocumentCommand

    public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters,
                           out string errorString)
    {
        return _validator.CanExecute(canExecuteParameters, out errorString);
    }

    public async CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
    {
        ThrowIf.Argument.IsNull(provider);
        ThrowIf.Argument.IsNull(parameters);

        // Passing false turns multiple import off; an empty result ends the command without
        // calling the subclass.
        var importedFiles = await _graphicImporterFromFile.Import(provider, false);

        if (importedFiles.IsEmpty())
        {
            return;
        }

        // Single throws if the importer returns more than one entry.
        var importedGraph = importedFiles.Single();

        ProcessImportResult(provider.CadEnvironment, parameters, importedGraph.Value);
    }

    /// <summary>
    /// Called only after a non-empty import, on the same call path as InvokeAsync.
    /// </summary>
    protected abstract void ProcessImportResult(CadEnvironment environment,
                                                ProjectDocumentCommandParameters parameters,
                                                GraphicImportResult importedGraphic);

#endregion
}
