/*
 * Implements the named command that replaces element graphic symbols. The user picks symbols in
 * the drawing, a graphic symbol path is requested, and a ReplaceGraphicSymbolsCommand carrying
 * both is sent to the repository. The command ends early when no symbols are picked or no path is
 * provided. The send is not awaited and its result is not inspected, and CanExecute always allows
 * execution.
 */
using Eldeza.CadCommands;
using System;

namespace Eldeza.CadProjectDemo.Commands
{
    using System.Diagnostics.CodeAnalysis;
    using System.Threading.Tasks;

    using Eldeza.CadCommands.Attributes;
    using Eldeza.CadPlatform.Tasks;
    using Eldeza.CommonValueObjects;
    using Eldeza.Editor.Basic.Events.Views;
    using Eldeza.GraphicSymbol.Gui;
    using Eldeza.RepositoryCommands.Client;

    using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

    using Resources;

    /// <summary>
    /// The analyzer suppressions relate to the awaits in InvokeAsync, which resume on the CAD
    /// thread through ContinueOnCadThread.
    /// </summary>
    [ProjectDocumentCadCommand("ELDEZA_COMMON", "ELDEZA_REPLACE_GRAPHIC_SYMBOL", typeof(ReplaceGraphicSymbolsCommandDescriptionProvider),
        Prisarix.CadInterop.Commands.ModalCadCommandType.Named)]
    [SuppressMessage("Reliability",
        "CA2007:Consider calling ConfigureAwait on the awaited task",
        Justification = "Await ui thread")]
    [SuppressMessage("Reliability",
        "CA2008:Do not create tasks without passing a TaskScheduler",
        Justification = "Wait ui thread")]
    [SuppressMessage("Usage",
        "VSTHRD003:Avoid awaiting foreign Tasks",
        Justification = "Wait ui thread")]
    [SuppressMessage("Style",
        "IDE1006:Naming Styles",
        Justification = "Already exists type")]
    public sealed class ReplaceGraphicSymbolsCadCommand :
        IProjectDocumentCommand
    {
        private readonly IConcurrentRepositoryCommandsClient _commandsClient;
        private readonly IConcurrentGraphicSymbolSelector _graphicSymbolSelector;
        private readonly IGraphicSymbolPathProvider _graphicSymbolPathProvider;

        public ReplaceGraphicSymbolsCadCommand(
            IConcurrentRepositoryCommandsClient commandsClient,
            IConcurrentGraphicSymbolSelector graphicSymbolSelector,
            IGraphicSymbolPathProvider graphicSymbolPathProvider)
        {
            Guard.ThrowIf.Argument.IsNull(graphicSymbolSelector, nameof(graphicSymbolSelector));
            Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
            Guard.ThrowIf.Argument.IsNull(graphicSymbolPathProvider, nameof(graphicSymbolPathProvider));

            _commandsClient = commandsClient;
            _graphicSymbolSelector = graphicSymbolSelector;
            _graphicSymbolPathProvider = graphicSymbolPathProvider;
        }

        public async CadTask InvokeAsync(
            CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
        {
            Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));
            Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));

            // The selector uses the given prompt text and returns the family ids of the chosen
            // element graphic symbols; an empty result ends the command.
            var familyIds = _graphicSymbolSelector.
                SelectElementGraphicSymbols(provider.CadEnvironment, parameters,
                    Strings.SelectGraphicSymbolsToReplace);

            if (familyIds.IsEmpty)
            {
                return;
            }

            // A null path stops the command, so a ReplaceGraphicSymbolsCommand is sent only with
            // both a non-empty selection and a path.
            var graphicSymbolPath = await _graphicSymbolPathProvider.TryProvide().ContinueOnCadThread();
            if(graphicSymbolPath is null)
            {
                return;
            }

            // SendCommand is not awaited, so InvokeAsync completes without waiting for or checking
            // the replacement.
            _commandsClient.SendCommand(new ReplaceGraphicSymbolsCommand(familyIds, graphicSymbolPath));
        }

        /// <summary>
        /// No validator is consulted: the command is always available and reports an empty error
        /// string.
        /// </summary>
        public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string errorString)
        {
            errorString = string.Empty;
            return true;
        }
    }
}
