/*
 * Creates a table view under a target product in one write transaction. The view is named and
 * linked to a table-view profile product, which is found or imported from the program repository.
 * If either the target or the profile product is not available, the delegate returns early and no
 * view is created.
 */
namespace Eldeza.Editor.Basic.Reactors.Views
{
    using Eldeza.Core.Container.Attributes;
    using Eldeza.Core.Container.LifetimeScopes;
    using Eldeza.Editor.Basic.Events.Views;
    using Eldeza.ModelsRepository;
    using Eldeza.ModelsRepository.BasicData;
    using Eldeza.ModelsRepository.BasicData.TableView;
    using Eldeza.ModelsRepository.Connection;
    using Eldeza.ModelsRepository.DataProvider;
    using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
    using Eldeza.ModelsRepository.Families;
    using Eldeza.ModelsRepository.PredefinedFamilies;
    using Eldeza.ModelsRepository.Products;
    using Eldeza.ModelsRepository.Views;
    using Eldeza.RepositoryCommands.Base;
    using Eldeza.RepositoryCommands.Handlers.Base;
    using Eldeza.ServerUtils.ProgramRepository;
    using Eldeza.ViewDocuments;

    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentAddTableViewCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput, AddTableViewCommand>
    {
        private readonly IConcurrentRepository _repository;
        private readonly IConcurrentProgramRepositoriesImportHelper _programRepositoriesImportHelper;

        /// <summary>
        /// Each dependency is checked for null before any field is assigned, so a half-built
        /// handler is never kept.
        /// </summary>
        public ConcurrentAddTableViewCommandHandler(IConcurrentRepository repository,
            IConcurrentProgramRepositoriesImportHelper programRepositoriesImportHelper)
        {
            Guard.ThrowIf.Argument.IsNull(programRepositoriesImportHelper);
            Guard.ThrowIf.Argument.IsNull(repository);

            _repository = repository;
            _programRepositoriesImportHelper = programRepositoriesImportHelper;
        }

        public bool TryHandle(AddTableViewCommand input, out EmptyOutput output)
        {
            Guard.ThrowIf.Argument.IsNull(input);
            output = default;

            return _repository.TryExecuteTransaction(
                access =>
                {
                    // The target product must already exist in the project repository; there is no
                    // import fallback for it.
                    if (!access.TryGetProduct(input.TargetProductId, out IProduct? product))
                        return;

                    // The profile product may come from the program repository, and it is imported
                    // through the cloning access when it is not already present.
                    if (!_programRepositoriesImportHelper.TryGetOrImportProgramProduct(input.ProfileProductId, access.GetCloningRepositoryAccess(), out IProduct? tableViewsProfile))
                        return;

                    var view = product.NewView<ITableView>();

                    view.AddPredefinedFamilyOrThrow<IViewPath>().EditableFacade()
                        .SetProperty(f => f.ViewName, Resources.Strings.TableView);

                    // Only the profile's id is stored on the view, so the view refers to the
                    // product rather than holding a copy of its data.
                    view.AddPredefinedFamilyOrThrow<ICurrentTableViewProfile>().EditableFacade()
                        .SetProperty(profile => profile.ProfileProductId, tableViewsProfile.Id);
                },
                TransactionDescription.AddingTableView);
        }
    }
}
