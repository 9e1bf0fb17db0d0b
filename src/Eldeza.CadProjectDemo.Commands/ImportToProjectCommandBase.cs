/*
 * Imports objects from another repository file into the open project in a fixed sequence of steps.
 * The user picks a file, which is opened for reading under a lifetime scoped to this invocation. A
 * subclass-supplied command then lists its objects, and the user chooses some of them in a dialog.
 * A reimport strategy map is obtained for the choice, and finally the import command runs,
 * re-running whenever graphic symbols fail to copy and the user asks to retry or skip. Each step
 * ends the command early on cancellation or failure, and subclasses supply the title, both
 * repository commands and the recent-directory storage.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows;
using Eldeza.CadCommands;
using Eldeza.CadCommands.Common;
using Eldeza.CadCommands.Utils;
using Eldeza.CadPlatform.Tasks;
using Eldeza.Cloning.Data;
using Eldeza.Container;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Core.Wpf;
using Eldeza.Editor.Basic.Events;
using Eldeza.Editor.Basic.Events.ProjectImport;
using Eldeza.Functional;
using Eldeza.GraphicSymbol;
using Eldeza.GraphicSymbol.Gui;
using Eldeza.ImportToProject.Visualization;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Extensions;
using VisualizationStrings = Eldeza.ImportToProject.Visualization.Resources.Strings;

namespace Eldeza.CadProjectDemo.Commands
{
    public abstract class ImportToProjectCommandBase : IProjectCommand
    {
        /// <summary>
        /// Parent lifetime; each invocation derives a child lifetime from it for the opened
        /// external repository.
        /// </summary>
        private readonly ILifetime _lifetime;
        private readonly IRepositoryFileSelector _fileSelector;
        private readonly IConcurrentRepositoryCommandsClient _commandsClient;
        private readonly IProjectLocation _location;
        private readonly IModalWindowService _modalWindowService;
        private readonly IReimportStrategyMapProvider _reimportStrategyMapProvider;

        protected ImportToProjectCommandBase(
            ILifetime lifetime,
            IRepositoryFileSelector fileSelector,
            IConcurrentRepositoryCommandsClient commandsClient,
            IProjectLocation location,
            IModalWindowService modalWindowService,
            IReimportStrategyMapProvider reimportStrategyMapProvider)
        {
            Guard.ThrowIf.Argument.IsNull(lifetime);
            Guard.ThrowIf.Argument.IsNull(reimportStrategyMapProvider);
            Guard.ThrowIf.Argument.IsNull(fileSelector);
            Guard.ThrowIf.Argument.IsNull(commandsClient);
            Guard.ThrowIf.Argument.IsNull(location);
            Guard.ThrowIf.Argument.IsNull(modalWindowService);

            _lifetime = lifetime;
            _fileSelector = fileSelector;
            _commandsClient = commandsClient;
            _location = location;
            _modalWindowService = modalWindowService;
            _reimportStrategyMapProvider = reimportStrategyMapProvider;
        }

        /// <summary>
        /// Shown as the title of the object selection window.
        /// </summary>
        protected abstract string WindowTitle { get; }

        /// <summary>
        /// The descriptions this command returns populate the selection dialog, and the Id of each
        /// selected description becomes an imported id.
        /// </summary>
        protected abstract IRepositoryCommand<ConstantList<ImportedRepositoryObjectDescription>> CreateGetFromRepositoryCommand(
            ExternalReadAccessRepositoryDescriptor repositoryDescriptor);

        /// <summary>
        /// Called again for every import attempt, so each retry carries the latest graphic symbol
        /// skip parameters.
        /// </summary>
        protected abstract IFallibleRepositoryCommand<EmptyOutput> CreateImportCommand(
            ConstantList<InstanceId> importedIds,
            ExternalReadAccessRepositoryDescriptor repositoryDescriptor,
            GraphicSymbolSkipParameters graphicSymbolSkipParameters,
            ReimportStrategyMap reimportStrategyMap);

        /// <summary>
        /// Steps run strictly in order, and a null or failed result at any step returns without
        /// running the later ones.
        /// </summary>
        public async CadTask InvokeAsync(CadCommandEnvironmentProvider provider, CadDocumentCookie currentDocument)
        {
            Guard.ThrowIf.Argument.IsNull(provider);

            if (!TryGetRepositoryFileName(out var repositoryFileName))
            {
                return;
            }

            // Disposed when this method returns, which is after the import has finished, so the
            // opened repository stays available for every command below.
            using var externalRepositoryLifetime = _lifetime.CreateLifetime();

            var repositoryDescriptor = await TryCreateExternalRepositoryAsync(externalRepositoryLifetime, provider, repositoryFileName);

            if (repositoryDescriptor is null)
            {
                return;
            }

            var selectedImportedIds = await TrySelectObjectsToImportAsync(provider, repositoryDescriptor);

            if (selectedImportedIds is null)
            {
                return;
            }

            var getReimportStrategyMapResult = await _reimportStrategyMapProvider.ProvideAsync(repositoryDescriptor, selectedImportedIds.Value);

            // A failed provider result shows its message as a warning and stops the command.
            if (!getReimportStrategyMapResult.TryGetValue(out var reimportStrategyMap, out var errorMessage))
            {
                _modalWindowService.ShowMessageBox(errorMessage, Resources.Strings.Warning,
                    MessageBoxButton.OK, MessageBoxImage.Warning);

                return;
            }

            // A successful result without a map also ends the command, with no message.
            if (!reimportStrategyMap.HasValue)
            {
                return;
            }

            await TryImportAsync(selectedImportedIds.Value, repositoryDescriptor, reimportStrategyMap.Value);
        }

        /// <summary>
        /// Loops until the user cancels the picker or picks a file other than the current project's
        /// own file.
        /// </summary>
        private bool TryGetRepositoryFileName([MaybeNullWhen(false)] out string repositoryFileName)
        {
            string? fileName;

            while (true)
            {
                // Read on each pass, so a reshown picker starts in the folder of the file just
                // rejected.
                var recentDirectory = GetRecentDirectory();
                if (!_fileSelector.TryGetRepositoryFile(recentDirectory, out fileName))
                {
                    repositoryFileName = null;
                    return false;
                }
                
                repositoryFileName = fileName;
                var repositoryDirectory = Path.GetDirectoryName(repositoryFileName);
                
                if (repositoryDirectory is not null)
                {
                    // This is saved before the comparison below, so even a rejected selection
                    // updates the recent directory.
                    SaveRecentDirectory(repositoryDirectory);
                }
                    
                // Importing the open project's own file is rejected with an ordinal,
                // case-insensitive path comparison, and the picker is shown again, so only
                // cancelling the picker or choosing another file leaves the loop.
                if (!string.Equals(_location.FullPath, repositoryFileName, StringComparison.OrdinalIgnoreCase))
                {
                    break;
                }

                _modalWindowService.ShowMessageBox(
                    VisualizationStrings.TheFileOfTheCurrentProjectIsSelected,
                    VisualizationStrings.Error,
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
            }

            // A picker that reports success but yields a null or empty name is treated like a
            // cancellation.
            if (string.IsNullOrEmpty(fileName))
            {
                repositoryFileName = null;
                return false;
            }

            return true;
        }

        private async CadTask<ExternalReadAccessRepositoryDescriptor?> TryCreateExternalRepositoryAsync(
            ILifetime externalRepositoryLifetime,
            CadCommandEnvironmentProvider provider,
            string repositoryFileName)
        {
            var result = await _commandsClient.ExecuteCommandAsync(
                    new OpenExistingExternalRepositoryForReadCommand(
                        externalRepositoryLifetime, repositoryFileName))
                .ContinueOnCadThread();

            // ShowErrorMessage is handed over as the error handler; when no descriptor is
            // obtained, the cancellation notice is also printed to the command line.
            if (result.TryGetAndHandleCommandOutput<ExternalReadAccessRepositoryDescriptor>(
                ShowErrorMessage,
                out var resultRepositoryDescriptor))
            {
                return resultRepositoryDescriptor;
            }

            provider.CadEnvironment.InputManager.Print(Resources.Strings.CommandCanceled);

            return null;
        }

        /// <summary>
        /// Returns null both when the listing command fails and when the dialog is dismissed. A
        /// cancellation notice is printed only in the first case.
        /// </summary>
        private async CadTask<ConstantList<InstanceId>?> TrySelectObjectsToImportAsync(
            CadCommandEnvironmentProvider provider,
            ExternalReadAccessRepositoryDescriptor repositoryDescriptor)
        {
            var result = await _commandsClient.ExecuteCommandAsync(CreateGetFromRepositoryCommand(repositoryDescriptor))
                .ContinueOnCadThread();

            if (!result.TryGetOutput(out var importedRepositoryObjectDescriptions))
            {
                provider.CadEnvironment.InputManager.Print(Resources.Strings.CommandCanceled);

                return null;
            }

            return TrySelectObjectsToImport(importedRepositoryObjectDescriptions, out var selectedRepositoryObjects)
                ? selectedRepositoryObjects
                : null;
        }

        private async CadTask TryImportAsync(
            ConstantList<InstanceId> importedIds,
            ExternalReadAccessRepositoryDescriptor repositoryDescriptor,
            ReimportStrategyMap reimportStrategyMap)
        {
            // The first attempt uses default skip parameters, and the set below accumulates symbol
            // names across all retries.
            var graphicSymbolSkipParameters = new GraphicSymbolSkipParameters();
            var needToSkipGraphicSymbols = new HashSet<string>();
            
            while (true)
            {
                var result =
                    await _commandsClient.ExecuteCommandAsync(
                        CreateImportCommand(importedIds, repositoryDescriptor, graphicSymbolSkipParameters, reimportStrategyMap))
                        .ContinueOnCadThread();

                // A command with no output ends the loop with no further message here.
                if (!result.TryGetOutput(out var output))
                {
                    break;
                }

                // Data present means the import completed. Otherwise the out value lists the
                // graphic symbols that failed to copy.
                if (output.TryGetData(out _, out var newFailedToCopyGraphicSymbols))
                {
                    break;
                }

                // For example, the first attempt fails on symbols A and B and the user chooses to
                // skip, so the set becomes {A, B}. The next attempt fails on C and the user
                // retries without skipping, so the set stays {A, B} and C is attempted again.
                if (!TryGetGraphicSymbolSkipParameters(newFailedToCopyGraphicSymbols!, needToSkipGraphicSymbols, out graphicSymbolSkipParameters))
                {
                    break;
                }
            }
        }

        private bool TryGetGraphicSymbolSkipParameters(
            IReadOnlyList<string> newFailedToCopyGraphicSymbols,
            HashSet<string> needToSkipGraphicSymbols,
            [MaybeNullWhen(false)] out GraphicSymbolSkipParameters skipParameters)
        {
            var viewModel = new RetrySkipCopyFileDialogViewModel(newFailedToCopyGraphicSymbols);
            var parentWindow = new RetrySkipCopyFileDialog(viewModel);
            // Only an explicit false stops the retries, so a true or null dialog result continues
            // to another attempt.
            var result = _modalWindowService.ShowDialogOnOwner(parentWindow, null);

            if (result == false)
            {
                skipParameters = null;
                return false;
            }

            // Skip-all takes precedence and ignores the accumulated set.
            if (viewModel.AreAllGraphicSymbolsNeedToSkip)
            {
                skipParameters = new GraphicSymbolSkipParameters(areAllGraphicSymbolsNeedToSkip: true);
                return true;
            }
            
            if (viewModel.IsGraphicSymbolNeedToSkip)
            {
                // Adding to the shared set keeps the symbols skipped in earlier rounds.
                needToSkipGraphicSymbols.AddRange(newFailedToCopyGraphicSymbols);
            }

            // Built from the whole accumulated set, so a plain retry still skips the symbols
            // chosen before.
            skipParameters = new GraphicSymbolSkipParameters(needToSkipGraphicSymbols);
            return true;
        }

        private bool TrySelectObjectsToImport(
            ConstantList<ImportedRepositoryObjectDescription> importedRepositoryObjectDescriptions,
            out ConstantList<InstanceId> selectedRepositoryObjects)
        {
            var viewModel = new ImportedObjectsSelectionViewModel<ImportedRepositoryObjectDescription>(
                WindowTitle,
                importedRepositoryObjectDescriptions);

            var parentWindow = new ImportedObjectsSelectionWindow(viewModel);
            // Only a true result counts as confirmation; false or null returns false with a
            // default list.
            var parentWindowResult = _modalWindowService.ShowDialogOnOwner(parentWindow);

            if (parentWindowResult == true)
            {
                var builder = ConstantList.CreateBuilder<InstanceId>();
                
                // Ids follow the order of SelectedImportedObjectsDescriptions. An empty selection
                // still returns true with an empty list, and the import proceeds.
                builder.AddRange(viewModel.SelectedImportedObjectsDescriptions.Select(p => p.Id));

                selectedRepositoryObjects = builder.MoveToConstant();

                return true;
            }

            selectedRepositoryObjects = default;

            return false;
        }

        /// <summary>
        /// Used as the error callback when opening the external repository fails.
        /// </summary>
        private void ShowErrorMessage(string message)
        {
            _modalWindowService.ShowMessageBox(message, VisualizationStrings.Error,
                MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// Supplies the starting folder each time the file picker is shown.
        /// </summary>
        protected abstract string GetRecentDirectory();

        /// <summary>
        /// Receives the folder of every picked file, including one rejected as the current
        /// project's file.
        /// </summary>
        protected abstract void SaveRecentDirectory(string directory);
    }
}
