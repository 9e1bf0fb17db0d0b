/*
 * View model behind the add-level window. On construction it collects the project and standard
 * products that carry the level option for the target product, preselects the first, and starts
 * with an empty name and number. As a subscriber to level data-cache change events, published by
 * timer and raised on the UI thread, it refreshes the project products through an update manager.
 * It then reports that AllLevelProducts changed. The command reads the selection, number and name
 * after the dialog closes.
 */
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProductCategorization.Data;
using Eldeza.ProductCategorization.Ui;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Eldeza.CadLevel.Commands.ViewModels
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentAddLevelViewModel : IConcurrentAddLevelViewModel,
        IConcurrentEventSubscriber<
            IDataCacheEntry<IProductsWithLevelOptionData>,
            AnyLevelDataCacheChangedEventArgs,
            IPublicationByTimerStrategy,
            IUIThreadRaiseExecutorStrategy>
    {
        private readonly IConcurrentClientRepository _clientRepository;
        private CategorizedProduct? _selectedLevelProduct;
        private string _levelName;
        private string _levelNumber;
        private readonly ProjectProductsInfoUpdateManager _productsInfoUpdateManager;

        public ConcurrentAddLevelViewModel(
            IConcurrentClientRepository clientRepository,
            ModelId targetProductId)
        {
            // Both strings start out empty, and their setters reject null, so they are never null.
            _levelName = string.Empty;
            _levelNumber = string.Empty;
            Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));

            _clientRepository = clientRepository;
            AllLevelProducts = ProjectAndStandardProductCollectionBuilderHelper.CreateProductCollection<ILevel>(
                clientRepository,
                clientRepository.GetProductsWithLevelOptionData,
                targetProductId);
            // This is null when the collection is empty; the command checks for that before
            // showing the window.
            SelectedLevelProduct = AllLevelProducts.FirstOrDefault();
            // The manager receives the same instance that the get-only AllLevelProducts exposes.
            // That is why OnRaise only raises a change notification for the property.
            _productsInfoUpdateManager = new ProjectProductsInfoUpdateManager(
                AllLevelProducts,
                targetProductId,
                Eldeza.ModelsRepository.BasicData.Resources.Strings.ProjectComponents);
        }

        #region IConcurrentAddLevelViewModel

        /// <inheritdoc/>
        public ProjectAndStandardProductCollection AllLevelProducts { get; }

        /// <inheritdoc/>
        public CategorizedProduct? SelectedLevelProduct
        {
            get => _selectedLevelProduct;
            // PropertyChanged is raised on every assignment, even when the value is unchanged.
            set
            {
                _selectedLevelProduct = value;
                OnPropertyChanged();
            }
        }

        /// <inheritdoc/>
        public string LevelName
        {
            get => _levelName;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));

                _levelName = value;
                OnPropertyChanged();
            }
        }

        /// <inheritdoc/>
        public string LevelNumber
        {
            get => _levelNumber;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));
                _levelNumber = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region IConcurrentEventSubscriber<IDataCacheEntry<IProductsWithLevelOptionData>, AnyLevelDataCacheChangedEventArgs, ...>

        public Task OnRaise(
            EventPack<AnyLevelDataCacheChangedEventArgs> pack)
        {
            // Fresh data is read from the repository on each event, and the pack's contents are
            // not used. The result is cast to IProductsWithFamilyData to reach its Products list.
            _productsInfoUpdateManager.UpdateProjectProducts(((IProductsWithFamilyData)_clientRepository
                    .GetProductsWithLevelOptionData())
                .Products);


            // The property still holds the same collection instance, so this notification is what
            // makes bindings read it again.
            OnPropertyChanged(nameof(AllLevelProducts));
            return Task.CompletedTask;
        }

        #endregion

        #region INotifyPropertyChanged

        /// <inheritdoc/>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so setters can call this without
        /// arguments.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null!)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        #endregion
    }
}
