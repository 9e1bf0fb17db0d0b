/*
 * Backs an editor that shows an IFC mapping profile as a filterable tree. The constructor builds
 * the tree from the given mapping data and keeps that data as the last saved baseline. It also
 * wires relay commands whose checks and actions all act on the selected tree item, through the
 * tree controller, the clipboard, the family selector or the edit history. GetCurrentState
 * extracts a profile from the tree and compares it with the baseline. The save action it returns
 * sends an update command and moves the baseline forward. Changing the selection sends that item's
 * description to the property grid, and changes to the tree structure rerun the text filter.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Wpf;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.IfcMapping.Visualization.EditHistory;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.IfcMapping.Visualization.ViewModel;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.TemplateConfigurationTreeView.CopyPaste;
using Eldeza.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.Windows.Input.TreeViewItem.Filtering;
using Eldeza.WPF.Controls.MultiSelectTreeView;
using Guard;
using Eldeza.IfcMapping.Commands;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard;
using Eldeza.Xceed.Wpf.Toolkit.Resources;

namespace Eldeza.IfcMapping.Visualization.Implementation.ViewModel
{
    [InstancePerRequest(typeof(Eldeza.Core.Container.LifetimeScopes.IProjectLifetimeTag))]
    internal sealed class ConcurrentEditIfcMappingProfileViewModel : global::Eldeza.IfcMapping.Visualization.ViewModel.IConcurrentEditIfcMappingProfileViewModel, global::Eldeza.TemplateConfigurationTreeView.IConcurrentEditTemplateConfigurationTreeViewModel, global::System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the single root node added in InitializeTree; MappingProfile exposes its filtered
        /// view to the UI.
        /// </summary>
        private readonly global::Eldeza.Windows.Input.IObservableFilteredListStorage<global::Eldeza.Windows.Input.TreeViewItem.FilteringTreeViewItemNode> _tree;
        /// <summary>
        /// Bound to _tree by SetTree in InitializeTree; its Filter text is read and written through
        /// TreeItemFilter.
        /// </summary>
        private readonly FilteringTreeProvider<FilteringTreeViewItemNode> _treeItemFilterProvider = new ();
        private readonly IConcurrentRepositoryCommandsClient _commandsClient;
        private readonly IIfcMappingProfileTreeController _treeController;
        private readonly IIfcMappingProfileTreeBuilder _treeBuilder;
        private readonly IIfcMappingProfileFromTreeExtractor _profileExtractor;
        private readonly ICustomObjectUndoableDescriptionsProvider<IIfcMappingProfileTreeItem> _objectDescriptionProvider;
        private readonly IConcurrentEditHistory _editHistory;
        private readonly IFamilyFacadeSelector _familyFacadeSelector;
        private readonly IConcurrentIfcMappingProfileTreeItemClipboard _treeItemClipboard;
        /// <summary>
        /// Null means nothing is selected; every command's check and action tests for it before
        /// touching the controller or clipboard.
        /// </summary>
        private IIfcMappingProfileTreeItem _selectedTreeItem;
        private IfcMappingProfileRootTreeItem _root;
        /// <summary>
        /// Baseline for the dirty check in GetCurrentState; replaced only in UpdateProfile after
        /// the update command is sent.
        /// </summary>
        private Eldeza.IfcMapping.IfcMappingData _lastSavedProfile;
        public ConcurrentEditIfcMappingProfileViewModel(
            IModalWindowService modalWindowService,
            IConcurrentRepositoryCommandsClient commandsClient,
            ICustomObjectUndoableDescriptionsProvider<IIfcMappingProfileTreeItem> descriptionsProvider,
            IConcurrentIfcMappingProfilePropertyGridViewModel propertyGridViewModel,
            IContextMenuProvider<IIfcMappingProfileTreeItem> contextMenuProvider,
            IIfcMappingProfileTreeController treeController,
            IIfcMappingProfileTreeBuilder treeBuilder,
            IIfcMappingProfileFromTreeExtractor profileExtractor,
            IConcurrentEditHistory editHistory,
            IConcurrentIfcMappingProfileTreeItemClipboard treeItemClipboard,
            IFamilyFacadeSelector familyFacadeSelector,
            IfcMappingData ifcMappingData)
        {
            // Every dependency is checked before any field is assigned, so a null argument leaves
            // no partly built instance.
            Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
            Guard.ThrowIf.Argument.IsNull(profileExtractor, nameof(profileExtractor));
            Guard.ThrowIf.Argument.IsNull(treeBuilder, nameof(treeBuilder));
            Guard.ThrowIf.Argument.IsNull(treeItemClipboard, nameof(treeItemClipboard));
            Guard.ThrowIf.Argument.IsNull(ifcMappingData, nameof(ifcMappingData));
            Guard.ThrowIf.Argument.IsNull(descriptionsProvider, nameof(descriptionsProvider));
            Guard.ThrowIf.Argument.IsNull(familyFacadeSelector, nameof(familyFacadeSelector));
            Guard.ThrowIf.Argument.IsNull(editHistory, nameof(editHistory));
            Guard.ThrowIf.Argument.IsNull(treeController, nameof(treeController));
            Guard.ThrowIf.Argument.IsNull(contextMenuProvider, nameof(contextMenuProvider));
            Guard.ThrowIf.Argument.IsNull(propertyGridViewModel, nameof(propertyGridViewModel));
            Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
            ModalWindowService = modalWindowService;
            PropertyGridViewModel = propertyGridViewModel;
            ContextMenuProvider = contextMenuProvider;
            _commandsClient = commandsClient;
            _objectDescriptionProvider = descriptionsProvider;
            _treeController = treeController;
            _treeBuilder = treeBuilder;
            _profileExtractor = profileExtractor;
            _editHistory = editHistory;
            _familyFacadeSelector = familyFacadeSelector;

            _treeItemClipboard = treeItemClipboard;

            // The incoming data is both the baseline and the source of the tree, so a freshly
            // built editor reports no changes as long as extraction gives back an equal profile.
            _lastSavedProfile = ifcMappingData;
            // The field is already null, so the setter returns at its ReferenceEquals check: no
            // notification is raised and the property grid is not touched.
            SelectedTreeItem = null;

            // The relay commands ignore their parameter; each pairs a Can method with an action,
            // and both read SelectedTreeItem when invoked rather than when created.
            UndoCommand = new RelayCommand(
                _ => CanUndo(),
                _ => Undo());
            RedoCommand = new RelayCommand(
                _ => CanRedo(),
                _ => Redo());

            AddClassTranslationRuleCommand = new RelayCommand(
                _ => CanAddClassTranslationRule(),
                _ => AddClassTranslationRule());

            AddInstanceFilterCommand = new RelayCommand(
                _ => CanAddInstanceFilter(),
                _ => AddInstanceFilter());

            AddFamilyFilterCommand = new RelayCommand(
                _ => CanAddFamilyFilter(),
                _ => AddFamilyFilter());

            AddFamilyTranslationRuleCommand = new RelayCommand(
                _ => CanAddFamilyTranslationRule(),
                _ => AddFamilyTranslationRule());

            RemoveClassTranslationRuleCommand = new RelayCommand(
                _ => CanRemoveClassTranslationRule(),
                _ => RemoveClassTranslationRule());

            RemoveInstanceFilterCommand = new RelayCommand(
                _ => CanRemoveInstanceFilter(),
                _ => RemoveInstanceFilter());

            RemoveFamilyFilterCommand = new RelayCommand(
                _ => CanRemoveFamilyFilter(),
                _ => RemoveFamilyFilter());

            RemoveFamilyTranslationRuleCommand = new RelayCommand(
                _ => CanRemoveFamilyTranslationRule(),
                _ => RemoveFamilyTranslationRule());

            MoveUpTreeItemCommand = new RelayCommand(
                _ => CanMoveUpTreeItem(),
                _ => MoveUpTreeItem());
            MoveDownTreeItemCommand = new RelayCommand(
                _ => CanMoveDownTreeItem(),
                _ => MoveDownTreeItem());

            CopyTreeItemCommand = new RelayCommand(
                _ => CanCopyTreeItem(),
                _ => CopyTreeItem());

            PasteTreeItemCommand = new RelayCommand(
                _ => CanPasteTreeItem(),
                _ => PasteTreeItem());

            // The storage must exist before InitializeTree adds the root to it.
            _tree = new ObservableFilteredListStorage<FilteringTreeViewItemNode>();
            InitializeTree(ifcMappingData);
        }

        public IModalWindowService ModalWindowService { get; }

        public global::Eldeza.TemplateConfigurationTreeView.ITemplateConfigurationState GetCurrentState()
        {
            // GetCurrentState depends on InitializeTree having set _root in the constructor.
            Guard.ThrowIf.Field.IsNull(_root, nameof(_root));

            // A tree with errors is reported as unchanged, with a save action that does nothing,
            // so an invalid tree is never extracted or sent from here.
            if (_root.HasError)
            {
                return new TemplateConfigurationState(false, _root.HasError, () => { });
            }

            var profile = _profileExtractor.ExtractProfile(_root);

            // The profile counts as changed when it differs from the baseline. The save closure
            // captures the profile extracted now, so invoking it later sends this snapshot even if
            // the tree has been edited since.
            return new TemplateConfigurationState(!_lastSavedProfile.Equals(profile), _root.HasError,
                () => { UpdateProfile(profile); });
        }

        public IConcurrentIfcMappingProfilePropertyGridViewModel PropertyGridViewModel { get; }

        public IContextMenuProvider ContextMenuProvider { get; }

        public IReadOnlyList<FilteringTreeViewItemNode> MappingProfile => _tree.FilteredObservableListView;

        public IIfcMappingProfileTreeItem SelectedTreeItem
        {
            get => _selectedTreeItem;
            set
            {
                // Reassigning the same instance returns early, which skips the description lookup
                // and the change notifications.
                if (ReferenceEquals(_selectedTreeItem, value))
                {
                    return;
                }

                _selectedTreeItem = value;
                // The property grid always mirrors the selection; clearing the selection clears
                // its object description.
                PropertyGridViewModel.ObjectDescription = _selectedTreeItem == null
                    ? null
                    : _objectDescriptionProvider.GetOrAddObjectDescription(_selectedTreeItem);
                OnPropertyChanged();
                // Both tooltips depend on the selection and have no setters, so their
                // notifications are raised here.
                OnPropertyChanged(nameof(CopyTreeItemButtonTooltip));
                OnPropertyChanged(nameof(PasteTreeItemButtonTooltip));
            }
        }

        public string CopyTreeItemButtonTooltip
        {
            get
            {
                // Copyable items supply their own wording; anything else, including no selection,
                // gets the generic Copy string.
                if (SelectedTreeItem is IIfcMappingProfileCopyableTreeItem item)
                {
                    return item.CopyingDescription;
                }

                return Strings.Copy;
            }
        }

        public string PasteTreeItemButtonTooltip
        {
            get
            {
                // The clipboard reports which stored copy would land in the selected item; with no
                // selection or no matching copy the generic Paste string is used.
                if (SelectedTreeItem != null &&
                    _treeItemClipboard.TryGetCopyThatWouldBePastedTo(SelectedTreeItem, out var treeItem))
                {
                    return treeItem.PastingDescription;
                }

                return Strings.Paste;
            }
        }

        public string TreeItemFilter
        {
            get => _treeItemFilterProvider.Filter;
            set
            {
                // Null is rejected, but an empty string is accepted.
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));

                _treeItemFilterProvider.Filter = value;
                OnPropertyChanged();
            }
        }

        public RelayCommand UndoCommand { get; }

        public RelayCommand RedoCommand { get; }

        public RelayCommand AddClassTranslationRuleCommand { get; }

        public RelayCommand AddInstanceFilterCommand { get; }

        public RelayCommand AddFamilyFilterCommand { get; }

        public RelayCommand AddFamilyTranslationRuleCommand { get; }

        public RelayCommand RemoveClassTranslationRuleCommand { get; }

        public RelayCommand RemoveInstanceFilterCommand { get; }

        public RelayCommand RemoveFamilyFilterCommand { get; }

        public RelayCommand RemoveFamilyTranslationRuleCommand { get; }

        public RelayCommand MoveUpTreeItemCommand { get; }

        public RelayCommand MoveDownTreeItemCommand { get; }

        public RelayCommand CopyTreeItemCommand { get; }

        public RelayCommand PasteTreeItemCommand { get; }

        private void InitializeTree(IfcMappingData ifcMappingData)
        {
            // The order matters: build the root, subscribe to its structure changes, add it to the
            // storage, then hand the populated storage to the filter provider.
            var root = _treeBuilder.BuildTree(ifcMappingData);
            _root = root;

            // Any structural change reruns the current filter so new or moved nodes are shown or
            // hidden to match the filter text.
            root.TreeStructureChanged += (_, _) => OnTreeItemAdded();

            _tree.Add(root);
            _treeItemFilterProvider.SetTree(_tree);
        }

        private void UpdateProfile(IfcMappingData profile)
        {
            // The command is keyed by the profile's ProductId. The baseline moves only after
            // SendCommand returns, so if sending throws, the editor still reports unsaved changes.
            _commandsClient.SendCommand(new UpdateIfcMappingProfileCommand(profile.ProductId, profile));
            _lastSavedProfile = profile;
        }

        private void OnTreeItemAdded()
        {
            // Runs on every TreeStructureChanged event of the root, not only on additions.
            _treeItemFilterProvider.InvokeFilter();
        }

        private bool CanUndo()
        {
            // Undo and redo availability and execution come straight from the shared edit history.
            return _editHistory.CanUndo;
        }

        private void Undo()
        {
            _editHistory.Undo();
        }

        private bool CanRedo()
        {
            return _editHistory.CanRedo;
        }

        private void Redo()
        {
            _editHistory.Redo();
        }

        private bool CanAddClassTranslationRule()
        {
            // Each add or remove check requires a selection and then lets the tree controller
            // decide whether the item accepts the change.
            return SelectedTreeItem != null && _treeController.CanAddClassTranslationRuleTo(SelectedTreeItem);
        }

        private void AddClassTranslationRule()
        {
            // The action checks again for null because a command can be executed without its check
            // being consulted first.
            if (SelectedTreeItem != null)
            {
                _treeController.AddClassTranslationRuleTo(SelectedTreeItem);
            }
        }

        private bool CanAddInstanceFilter()
        {
            return SelectedTreeItem != null && _treeController.CanAddInstanceFilterTo(SelectedTreeItem);
        }

        private void AddInstanceFilter()
        {
            if (SelectedTreeItem != null)
            {
                _treeController.AddInstanceFilterTo(SelectedTreeItem);
            }
        }

        private bool CanAddFamilyFilter()
        {
            return SelectedTreeItem != null && _treeController.CanAddFamilyFilterTo(SelectedTreeItem);
        }

        private void AddFamilyFilter()
        {
            // Short-circuit evaluation means the family picker opens only when an item is
            // selected. If the user cancels and TrySelect returns false, nothing is added.
            if (SelectedTreeItem != null && _familyFacadeSelector.TrySelect(out IFamilyFacadeData desiredFamilyFacade))
            {
                _treeController.AddFamilyFilterTo(SelectedTreeItem, desiredFamilyFacade);
            }
        }

        private bool CanAddFamilyTranslationRule()
        {
            return SelectedTreeItem != null && _treeController.CanAddFamilyTranslationRuleTo(SelectedTreeItem);
        }

        private void AddFamilyTranslationRule()
        {
            // Same flow as AddFamilyFilter: no selection or a cancelled pick leaves the tree
            // unchanged.
            if (SelectedTreeItem != null && _familyFacadeSelector.TrySelect(out IFamilyFacadeData desiredFamilyFacade))
            {
                _treeController.AddFamilyTranslationRuleTo(SelectedTreeItem, desiredFamilyFacade);
            }
        }

        private bool CanRemoveClassTranslationRule()
        {
            // The four remove commands follow one pattern: a non-null selection, then a controller
            // check and a controller removal on that same item.
            return SelectedTreeItem != null && _treeController.CanRemoveClassTranslationRule(SelectedTreeItem);
        }

        private void RemoveClassTranslationRule()
        {
            if (SelectedTreeItem != null)
            {
                _treeController.RemoveClassTranslationRule(SelectedTreeItem);
            }
        }

        private bool CanRemoveInstanceFilter()
        {
            return SelectedTreeItem != null && _treeController.CanRemoveInstanceFilter(SelectedTreeItem);
        }

        private void RemoveInstanceFilter()
        {
            if (SelectedTreeItem != null)
            {
                _treeController.RemoveInstanceFilter(SelectedTreeItem);
            }
        }

        private bool CanRemoveFamilyFilter()
        {
            return SelectedTreeItem != null && _treeController.CanRemoveFamilyFilter(SelectedTreeItem);
        }

        private void RemoveFamilyFilter()
        {
            if (SelectedTreeItem != null)
            {
                _treeController.RemoveFamilyFilter(SelectedTreeItem);
            }
        }

        private bool CanRemoveFamilyTranslationRule()
        {
            return SelectedTreeItem != null && _treeController.CanRemoveFamilyTranslationRule(SelectedTreeItem);
        }

        private void RemoveFamilyTranslationRule()
        {
            if (SelectedTreeItem != null)
            {
                _treeController.RemoveFamilyTranslationRule(SelectedTreeItem);
            }
        }

        private bool CanMoveUpTreeItem()
        {
            // Only items implementing the movable interface can be moved; the type pattern is
            // false for null, so no selection also disables the command.
            return SelectedTreeItem is IIfcMappingProfileMovableTreeItem movableTreeItem &&
                   _treeController.CanMoveUp(movableTreeItem);
        }

        private void MoveUpTreeItem()
        {
            if (SelectedTreeItem is IIfcMappingProfileMovableTreeItem movableTreeItem)
            {
                _treeController.MoveUp(movableTreeItem);
            }
        }

        private bool CanMoveDownTreeItem()
        {
            return SelectedTreeItem is IIfcMappingProfileMovableTreeItem movableTreeItem &&
                   _treeController.CanMoveDown(movableTreeItem);
        }

        private void MoveDownTreeItem()
        {
            if (SelectedTreeItem is IIfcMappingProfileMovableTreeItem movableTreeItem)
            {
                _treeController.MoveDown(movableTreeItem);
            }
        }

        private bool CanCopyTreeItem()
        {
            // The clipboard decides which items can be copied; the selected item is passed as it
            // stands.
            return SelectedTreeItem != null && _treeItemClipboard.CanCopy(SelectedTreeItem);
        }

        private void CopyTreeItem()
        {
            if (SelectedTreeItem != null)
            {
                _treeItemClipboard.Copy(SelectedTreeItem);
            }
        }

        private bool CanPasteTreeItem()
        {
            // Pasting targets the selected item; whether a stored copy fits it is left to the
            // clipboard.
            return SelectedTreeItem != null && _treeItemClipboard.CanPasteIn(SelectedTreeItem);
        }

        private void PasteTreeItem()
        {
            if (SelectedTreeItem != null)
            {
                _treeItemClipboard.PasteIn(SelectedTreeItem);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling member's name, so the TreeItemFilter setter raises
        /// "TreeItemFilter"; the SelectedTreeItem setter passes explicit names for the tooltips it
        /// also refreshes.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
