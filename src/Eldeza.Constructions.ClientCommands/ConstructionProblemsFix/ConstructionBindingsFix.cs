/*
 * Runs the interactive rebind flow for one product. It looks the product up in the cached project
 * data of bindings outside the tree, asks the server to analyze those bound objects, and shows the
 * resulting rows in a modal window. If the user accepts, it executes the change command built by
 * the view model and reports any failure or warnings. Every early exit shows an information or
 * warning box titled with the command name, except a cancelled dialog, which ends silently.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Windows;
using Eldeza.Constructions.ClientCommands.Resources;
using Eldeza.Constructions.ClientLogic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using JetBrains.Annotations;
using NotNull = JetBrains.Annotations.NotNullAttribute;

namespace Eldeza.Constructions.ClientCommands.ConstructionProblemsFix
{

    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class ConstructionBindingsFix : IConstructionBindingsFix
    {

        private readonly IConcurrentDataCache<ProjectConstructionBindingsOutsideTreeData> _projectBindingsCache;
        private readonly IConcurrentServerRepository _serverRepository;
        private readonly IConcurrentRepositoryCommandsClient _commandsClient;
        private readonly IModalWindowService _modalWindowService;
        private readonly IConcurrentEventPublisher _eventPublisher;


        public ConstructionBindingsFix([NotNull] IConcurrentDataCache<ProjectConstructionBindingsOutsideTreeData> projectBindingsCache,
                                       [NotNull] IConcurrentServerRepository serverRepository,
                                       [NotNull] IConcurrentRepositoryCommandsClient commandsClient,
                                       [NotNull] IModalWindowService modalWindowService,
                                       [NotNull] IConcurrentEventPublisher eventPublisher)
        {
            Guard.ThrowIf.Argument.IsNull(projectBindingsCache, nameof(projectBindingsCache));
            Guard.ThrowIf.Argument.IsNull(serverRepository, nameof(serverRepository));
            Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
            Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
            _projectBindingsCache = projectBindingsCache;
            _serverRepository = serverRepository;
            _commandsClient = commandsClient;
            _modalWindowService = modalWindowService;
            _eventPublisher = eventPublisher;
        }


        /// <summary>
        /// The product id must not be empty, otherwise an argument exception is thrown before any
        /// lookup.
        /// </summary>
        public async Task FixAsync(ProductId productId)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(!productId.IsEmpty(), nameof(productId));
            // A missing cache entry and a product absent from that entry are treated the same: the
            // user is told there is nothing to fix.
            if (!TryFindProductBindings(productId, out var productBindings))
            {
                ShowMessage(Strings.NothingToFix, MessageBoxImage.Information);
                return;
            }
            var productName = ObjectNames.OrUntitled(productBindings.Name);
            var viewModel = await CreateViewModelAsync(productId, productName, productBindings).ConfigureAwait(true);
            // Null means CreateViewModelAsync has already shown its own warning, so nothing more
            // is reported here.
            if (viewModel is null)
            {
                return;
            }
            // The analysis came back with no groups, so there is nothing to put in the window.
            if (viewModel.Rows.Count == 0)
            {
                ShowMessage(string.Format(Strings.NothingToRebind, productName), MessageBoxImage.Information);
                return;
            }
            var accepted = _modalWindowService.ShowDialogOnOwner(new ConstructionBindingsFixWindow(viewModel));
            // ShowDialogOnOwner returns a nullable bool; both false and null count as a cancel,
            // and no command is sent.
            if (accepted != true)
            {
                return;
            }
            // The command is built from the rows as the user left them, so only rows that can
            // produce a change contribute to it.
            var output = await _commandsClient.ExecuteCommandAsync(viewModel.BuildCommand()).ConfigureAwait(true);
            CommandFailureReporting.ShowFailureOrNotifyWarnings(output, _modalWindowService, _eventPublisher);
        }


        /// <summary>
        /// Searches the project entry cached under the server repository id linearly and returns
        /// the first product whose id matches. It returns false when the cache holds no entry for
        /// that repository or no product matches.
        /// </summary>
        private bool TryFindProductBindings(ProductId productId, [NotNullWhen(true)] out ProductConstructionBindingsOutsideTreeData? productBindings)
        {
            if (_projectBindingsCache.TryGetCachedData(_serverRepository.RepositoryId, out var projectBindings))
            {
                foreach (var productData in projectBindings.ProductsWithBindingsOutsideTree)
                {
                    if (productData.Product == productId)
                    {
                        productBindings = productData;
                        return true;
                    }
                }
            }
            productBindings = null;
            return false;
        }


        [NotNull]
        private async Task<ConstructionBindingsFixViewModel?> CreateViewModelAsync(ProductId productId,
                                                                                   [NotNull] string productName,
                                                                                   [NotNull] ProductConstructionBindingsOutsideTreeData productBindings)
        {
            // The analysis is asked only about the objects the cache recorded as bound outside the
            // tree, addressed by the product's model id.
            var command = new Commands.AnalyzeConstructionBindingsOutsideTreeCommand(productId.ModelId,
                                                                                     productBindings.BoundOutsideTreeObjects);
            var outputResult = await _commandsClient.ExecuteCommandAsync<IFallibleCommandOutput<Commands.ConstructionBindingsOutsideTreeAnalysis>>(command)
                                                    .ConfigureAwait(true);
            // On failure, the reported problems are joined one per line; an empty problem list
            // falls back to a generic could-not-read text.
            if (!outputResult.TryGetFallibleCommandOutput(out var problems, out var analysis))
            {
                var problemsText = problems.Count == 0 ? Strings.CannotReadObjectsBoundOutsideTree : string.Join(Environment.NewLine, problems);
                ShowMessage(problemsText, MessageBoxImage.Warning);
                return null;
            }
            // Even a successful analysis can report that the construction tree is absent; the
            // window is not opened then, and the described reason is shown instead.
            if (analysis.TryGetTreeAbsence(out var absence))
            {
                ShowMessage(ConstructionTreeAbsenceTexts.Describe(absence), MessageBoxImage.Warning);
                return null;
            }
            return new ConstructionBindingsFixViewModel(productId.ModelId, productName, analysis);
        }


        /// <summary>
        /// All messages use a single OK button and the fix command's name as caption.
        /// </summary>
        private void ShowMessage(string text, MessageBoxImage image)
        {
            _modalWindowService.ShowMessageBox(text, Strings.ConstructionBindingsFixCommand, MessageBoxButton.OK, image);
        }

    }

}
