/*
 * Defines the modal project command that imports custom program options from a repository file
 * into the current project. The shared import base drives the flow and calls back into this class
 * for four things: the window title, the command that lists importable objects, the command that
 * imports the chosen ids, and the recent-directory pair. The recent directory is read from and
 * written to the project user-data manager. When no directory has been stored yet, a default
 * folder under the local application-data folder is used.
 */
using Eldeza.Application;
using Eldeza.CadCommands.Common;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadProjectDemo.Commands.UserData;
using Eldeza.Container;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Core.Wpf;
using Eldeza.Editor.Basic.Events.ProjectImport;
using Eldeza.GraphicSymbol;
using Eldeza.ImportToProject.Visualization;
using Eldeza.Infrastructure.Model.UserData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Commands;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;
using Eldeza.Cloning.Data;
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;

namespace Eldeza.CadProjectDemo.Commands;

/// <summary>
/// Registers the modal command under the name ELDEZA_IMPORT_CUSTOM_OPTIONS, the same string the
/// context-menu executor passes to the command line, so the two must stay in step.
/// </summary>
[ProjectCadCommand("ELDEZA_COMMON", "ELDEZA_IMPORT_CUSTOM_OPTIONS", typeof(ImportCustomOptionsCommandDescriptionProvider), ModalCadCommandType.Modal)]
public sealed class ImportCustomOptionsCommand : ImportToProjectCommandBase
{
    /// <summary>
    /// Last path segment of the fallback browse folder, used only when the user-data manager
    /// returns null.
    /// </summary>
    private const string DefaultCustomOptionsFolder = "StandardProgramOptions";

    private readonly IApplicationInformation _applicationInformation;
    private readonly IConcurrentProjectUserDataManager _userDataManager;

    public ImportCustomOptionsCommand(
        ILifetime lifetime,
        IRepositoryFileSelector fileSelector,
        IConcurrentRepositoryCommandsClient commandsClient,
        IProjectLocation location,
        IModalWindowService modalWindowService,
        IApplicationInformation applicationInformation,
        IConcurrentProjectUserDataManager userDataManager,
        IReimportStrategyMapProvider reimportStrategyMapProvider)
    : base(lifetime, fileSelector, commandsClient, location, modalWindowService, reimportStrategyMapProvider)
    {
        // All eight constructor arguments are checked here, even the six that are also passed to
        // the base constructor.
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(fileSelector);
        Guard.ThrowIf.Argument.IsNull(reimportStrategyMapProvider);
        Guard.ThrowIf.Argument.IsNull(modalWindowService);
        Guard.ThrowIf.Argument.IsNull(location);
        Guard.ThrowIf.Argument.IsNull(applicationInformation);
        Guard.ThrowIf.Argument.IsNull(userDataManager);
        Guard.ThrowIf.Argument.IsNull(commandsClient);

        _applicationInformation = applicationInformation;
        _userDataManager = userDataManager;
    }

    protected override string WindowTitle => Strings.ImportCustomOptionsTitle;

    /// <summary>
    /// Builds the repository query that lists the custom-options objects offered for selection in
    /// the import window.
    /// </summary>
    protected override IRepositoryCommand<ConstantList<ImportedRepositoryObjectDescription>> CreateGetFromRepositoryCommand(
        ExternalReadAccessRepositoryDescriptor repositoryDescriptor)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryDescriptor);

        return new GetCustomOptionsFromProjectCommand(repositoryDescriptor);
    }

    /// <summary>
    /// Builds the command that copies the selected ids into the project, applying the given
    /// reimport strategy map; the graphic-symbol skip parameters are not passed on.
    /// </summary>
    protected override IFallibleRepositoryCommand<EmptyOutput> CreateImportCommand(
        ConstantList<InstanceId> importedIds,
        ExternalReadAccessRepositoryDescriptor repositoryDescriptor,
        GraphicSymbolSkipParameters graphicSymbolSkipParameters,
        ReimportStrategyMap reimportStrategyMap)
    {
        // importedIds is a struct, so it cannot be null; IsValid rejects a default, uninitialised
        // list instead.
        Guard.ThrowIf.Argument.IsStructNotInitialized(importedIds.IsValid);
        Guard.ThrowIf.Argument.IsNull(repositoryDescriptor);
        Guard.ThrowIf.Argument.IsNull(reimportStrategyMap);

        return new ImportCustomOptionsToProjectCommand(importedIds, repositoryDescriptor, reimportStrategyMap);
    }

    protected override string? GetRecentDirectory()
    {
        // With no stored directory, the path becomes
        // LocalAppDataFolder\common\ProgramOptions\StandardProgramOptions, and GetFullPath turns
        // either choice into an absolute path.
        return Path.GetFullPath(_userDataManager.GetRecentCustomOptionsSourceDirectory() ?? Path.Combine(
            _applicationInformation.LocalAppDataFolder,
            "common", "ProgramOptions", DefaultCustomOptionsFolder));
    }

    protected override void SaveRecentDirectory(string directory)
    {
        Guard.ThrowIf.Argument.IsNull(directory);

        _userDataManager.SetRecentImportedCustomOptionsDirectory(directory);
    }
}
