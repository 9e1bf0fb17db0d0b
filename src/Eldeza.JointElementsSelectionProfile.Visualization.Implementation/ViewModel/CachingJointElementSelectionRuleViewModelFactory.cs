/*
 * Supplies one view model per rule tree item and keeps it in a dictionary keyed by the item, so
 * repeated requests for an equal item get the same instance. A new view model is built by the
 * injected factory from the shared lifetime and command factory. The description that the provider
 * holds for that item is then placed on its property grid. Entries are never removed, so cached
 * view models live as long as this factory.
 */
using System.Collections.Generic;
using Eldeza.PropertyPage.Gui.PropertyGrid;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Prisarix.Common.Guard;
using Eldeza.JointElementsSelectionProfile.Visualization.ViewModel;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Extensions;

namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel
{
    [InstancePerRequest(
        typeof(IProjectLifetimeTag))]
    internal sealed class
        CachingJointElementSelectionRuleViewModelFactory : ICachingJointElementSelectionRuleViewModelFactory
    {
        private readonly IAsyncLifetime _lifetime;
        private readonly IJointElementSelectionRuleCommandFactory _commandFactory;

        private readonly ICustomObjectDescriptionsProvider<TreeItems.JointElementSelectionRuleItem>
            _descriptionsProvider;

        private readonly IFactory<TreeItems.JointElementSelectionRuleItem, IJointElementSelectionRuleCommandFactory,
            IJointElementSelectionRuleViewModel> _viewModelFactory;

        private readonly
            Dictionary<TreeItems.JointElementSelectionRuleItem, IJointElementSelectionRuleViewModel>
            _viewModelsCache =
                new Dictionary<TreeItems.JointElementSelectionRuleItem, IJointElementSelectionRuleViewModel>();

        /// <summary>
        /// The descriptions provider parameter is typed on the item interface but stored in a field
        /// typed on the concrete item. This assignment compiles only because the provider interface
        /// accepts that conversion.
        /// </summary>
        public CachingJointElementSelectionRuleViewModelFactory(
            IAsyncLifetime lifetime,
            IJointElementSelectionRuleCommandFactory commandFactory,
            ICustomObjectDescriptionsProvider<Visualization.TreeItems.IJointElementSelectionRuleItem>
                descriptionsProvider,
            IFactory<TreeItems.JointElementSelectionRuleItem, IJointElementSelectionRuleCommandFactory,
                IJointElementSelectionRuleViewModel> viewModelFactory)
        {
            ThrowIf.Argument.IsNull(commandFactory, nameof(commandFactory));
            ThrowIf.Argument.IsNull(viewModelFactory, nameof(viewModelFactory));
            ThrowIf.Argument.IsNull(descriptionsProvider, nameof(descriptionsProvider));
            ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));

            _lifetime = lifetime;
            _commandFactory = commandFactory;
            _descriptionsProvider = descriptionsProvider;
            _viewModelFactory = viewModelFactory;
        }

        public IJointElementSelectionRuleViewModel GetOrCreate(TreeItems.JointElementSelectionRuleItem ruleItem)
        {
            ThrowIf.Argument.IsNull(ruleItem, nameof(ruleItem));
            // The lookup goes by the item's own equality, so creation and description setup are
            // tied to the first request for each distinct item.
            return _viewModelsCache.GetOrAdd(ruleItem, item => CreateViewModel(item));
        }

        private IJointElementSelectionRuleViewModel CreateViewModel(TreeItems.JointElementSelectionRuleItem item)
        {
            var viewModel = _viewModelFactory.Create(_lifetime, item, _commandFactory);
            var description = _descriptionsProvider.GetOrAddObjectDescription(item);
            ((IConcurrentPropertyGridViewModel)viewModel.PropertyGridViewModel).ObjectDescription = description;
            return viewModel;
        }
    }
}
