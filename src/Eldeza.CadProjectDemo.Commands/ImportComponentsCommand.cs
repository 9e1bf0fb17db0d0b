/*
 * Imports components from an external repository into the current project through the
 * import-to-project workflow of its base class. The subclass supplies only the component-specific
 * pieces: the window title, the command that lists components from the imported project, the
 * command that imports the chosen ids, and where the last used source directory is read from and
 * saved to. That directory is kept in the project user data manager.
 */
using System.IO;
using Eldeza.Application;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadProjectDemo.Commands.UserData;
using Eldeza.Cloning.Data;
using Eldeza.Container;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Core.Wpf;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.Common;
using Eldeza.Editor.Basic.Events.ProjectImport;
using Eldeza.GraphicSymbol;
using Eldeza.ImportToProject.Visualization;
using Eldeza.Infrastructure.Model.UserData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.CadInterop.Commands;

namespace Eldeza.CadProjectDemo.Commands;

/// <summary>
/// The command name registered here is the same string the context menu executor forwards, so
/// renaming it breaks that menu entry.
/// </summary>
[ProjectCadCommand(
    "ELDEZA_COMMON",
    "ELDEZA_IMPORTTOREPO",
    typeof(ImportComponentsCommandDescriptionProvider),
    ModalCadCommandType.GlobalRecursive
)]
public sealed class ImportComponentsCommand : ImportToProjectCommandBase
{
    private const string DefaultDatabaseFolder = "Database";

    private readonly IConcurrentProjectUserDataManager _projectUserDataManager;

    private readonly IApplicationInformation _applicationInformation;

    /// <summary>
    /// Every dependency is checked for null, including those only passed on to the base class. Only
    /// the application information and project user data manager are kept here, and both serve the
    /// recent-directory lookups.
    /// </summary>
    public ImportComponentsCommand(
        ILifetime lifetime,
        IRepositoryFileSelector fileSelector,
        IConcurrentRepositoryCommandsClient commandsClient,
        IProjectLocation location,
        IModalWindowService modalWindowService,
        IApplicationInformation applicationInformation,
        IConcurrentProjectUserDataManager projectUserDataManager,
        IReimportStrategyMapProvider reimportStrategyMapProvider) :
        base(lifetime, fileSelector, commandsClient, location, modalWindowService, reimportStrategyMapProvider)
    {
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(fileSelector);
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        Guard.ThrowIf.Argument.IsNull(location);
        Guard.ThrowIf.Argument.IsNull(modalWindowService);
        Guard.ThrowIf.Argument.IsNull(applicationInformation);
        Guard.ThrowIf.Argument.IsNull(projectUserDataManager);
        Guard.ThrowIf.Argument.IsNull(reimportStrategyMapProvider);

        _applicationInformation = applicationInformation;
        _projectUserDataManager = projectUserDataManager;
    }

    protected override string WindowTitle => Strings.ImportComponentsTitle;

    protected override IRepositoryCommand<ConstantList<ImportedRepositoryObjectDescription>> CreateGetFromRepositoryCommand(
        ExternalReadAccessRepositoryDescriptor repositoryDescriptor)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryDescriptor);
        return new GetComponentsFromImportedProjectCommand(repositoryDescriptor);
    }

    protected override IFallibleRepositoryCommand<EmptyOutput> CreateImportCommand(
        ConstantList<InstanceId> importedIds,
        ExternalReadAccessRepositoryDescriptor repositoryDescriptor,
        GraphicSymbolSkipParameters graphicSymbolSkipParameters,
        ReimportStrategyMap reimportStrategyMap)
    {
        // Rejects an uninitialized importedIds struct, detected through its IsValid flag.
        Guard.ThrowIf.Argument.IsStructNotInitialized(importedIds.IsValid);
        Guard.ThrowIf.Argument.IsNull(repositoryDescriptor);
        Guard.ThrowIf.Argument.IsNull(graphicSymbolSkipParameters);
        Guard.ThrowIf.Argument.IsNull(reimportStrategyMap);
        return new ImportComponentsToProjectCommand(importedIds, repositoryDescriptor, graphicSymbolSkipParameters, reimportStrategyMap);
    }

    /// <summary>
    /// Uses the stored components directory when there is one. When the stored value is null it
    /// falls back to LocalAppDataFolder combined with "Database". GetFullPath turns either result
    /// into an absolute path.
    /// </summary>
    protected override string GetRecentDirectory() =>
        Path.GetFullPath(_projectUserDataManager.GetRecentComponentsSourceDirectory() ?? Path.Combine(_applicationInformation.LocalAppDataFolder, DefaultDatabaseFolder));

    /// <summary>
    /// Writes the chosen folder to the project user data. A null directory throws before anything
    /// is written.
    /// </summary>
    protected override void SaveRecentDirectory(string directory)
    {
        Guard.ThrowIf.Argument.IsNull(directory);

        _projectUserDataManager.SetRecentImportedComponentsDirectory(directory);
    }
}
