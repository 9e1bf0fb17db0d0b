/*
 * Builds the editing tree for a joint-elements selection profile from the initialization data and
 * exposes it with a property grid and a rules editor. It keeps the tree's selected item and the
 * rules editor's selection in step in both directions. A shared flag stops each side from echoing
 * a change back to the other. GetCurrentState extracts a fresh profile from the tree and compares
 * it with the stored baseline. It returns a callback that, when run, makes that profile the new
 * baseline and sends an update command through the repository client.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.JointElementsSelectionProfile.Commands;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.JointElementsSelectionProfile.Visualization.Implementation.TreeItems;
using Eldeza.JointElementsSelectionProfile.Visualization.TreeItems;
using Eldeza.JointElementsSelectionProfile.Visualization.ViewModel;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.RepositoryCommands.Client;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.Windows.Input.TreeViewItem;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel;

[InstancePerRequest(
    typeof(IProjectLifetimeTag)
)]
internal sealed class ConcurrentEditJointElementsSelectionProfileViewModel :
    IConcurrentEditJointElementsSelectionProfileViewModel
{
    /// <summary>
    /// Built once in the constructor and edited in place; GetCurrentState reads the current profile
    /// back out of this tree.
    /// </summary>
    private readonly JointElementsSelectionProfileRootTreeItem _root;
    private readonly IConcurrentJointElementsSelectionProfileFromTreeExtractor _profileExtractor;
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;

    private ITemplateConfigurationTreeViewItem? _selectedTreeItem;
    /// <summary>
    /// True while a selection is being pushed from one side to the other; the setter and the event
    /// handler both check it so a change caused by synchronization does not bounce back.
    /// </summary>
    private bool _isSynchronizingSelection;
    /// <summary>
    /// Baseline for change detection: starts as the initial simplified profile and is replaced only
    /// when a state's update callback runs.
    /// </summary>
    private JointElementsSelectionProfileSimplifiedForEditor _oldProfile;

    public ConcurrentEditJointElementsSelectionProfileViewModel(
        JointElementsSelectionProfileEditingData initializationData,
        IEditJointElementsSelectionRulesViewModel selectionRulesViewModel,
        IConcurrentJointElementsSelectionProfilePropertyGridViewModel propertyGridViewModel,
        ICustomObjectDescriptionsProvider<JointElementsSelectionProfileRootTreeItem> descriptionsProvider,
        IConcurrentJointElementsSelectionProfileTreeFactory treeFactory,
        IConcurrentJointElementsSelectionProfileFromTreeExtractor profileExtractor,
        IConcurrentRepositoryCommandsClient commandsClient,
        IModalWindowService modalWindowService)
    {
        Guard.ThrowIf.Argument.IsNull(initializationData);
        Guard.ThrowIf.Argument.IsNull(treeFactory);
        Guard.ThrowIf.Argument.IsNull(selectionRulesViewModel);
        Guard.ThrowIf.Argument.IsNull(descriptionsProvider);
        Guard.ThrowIf.Argument.IsNull(propertyGridViewModel);
        Guard.ThrowIf.Argument.IsNull(profileExtractor);
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        Guard.ThrowIf.Argument.IsNull(modalWindowService);

        _oldProfile = initializationData.SimplifiedProfile;
        _profileExtractor = profileExtractor;
        _commandsClient = commandsClient;
        ModalWindowService = modalWindowService;
        // The tree and the products catalog both receive the same type names, and the catalog also
        // gets the unavailable products.
        _root = treeFactory.CreateRootItemSubtree(
            initializationData.SimplifiedProfile, 
            initializationData.TypeNames, 
            EditorJointElementsProductsCatalog.CreateFrom(
                initializationData.ProductsCatalog,
                initializationData.TypeNames,
                initializationData.UnavailableProducts
            )
        );
        ProfileIssues = initializationData.Issues.Messages;
        ElementsTemplate = new FilteringTreeViewItemNode[] { _root };
        PropertyGridViewModel = propertyGridViewModel;
        // The grid starts out describing the root item.
        PropertyGridViewModel.ObjectDescription = descriptionsProvider.GetOrAddObjectDescription(_root);
        SelectionRulesViewModel = selectionRulesViewModel;
        // Subscribing before assigning SelectedTreeItem means the initial push below runs with the
        // handler attached; any SelectedRule notification it causes is ignored because the flag is
        // set during the push.
        SelectionRulesViewModel.PropertyChanged += OnSelectionRulesViewModelPropertyChanged;
        SelectedTreeItem = _root;
    }

    public IModalWindowService ModalWindowService { get; }

    public ITemplateConfigurationState GetCurrentState()
    {
        // Extraction runs on every call, so each call sees the tree's current edits.
        var newProfile = _profileExtractor.Extract(_root);
        // The callback captures the profile extracted by this call, so running it sends that
        // snapshot even if the tree has changed since.
        return new TemplateConfigurationState(
            isChanged: !_oldProfile.Equals(newProfile),
            _root.HasError,
            () => UpdateProfile(newProfile)
        );
    }

    private void UpdateProfile(JointElementsSelectionProfileSimplifiedForEditor newProfile)
    {
        // The baseline is updated before the command is sent, so the next GetCurrentState compares
        // against what was just submitted.
        _oldProfile = newProfile;
        _commandsClient.SendCommand(new UpdateJointElementsSelectionProfileCommand(newProfile));
    }

    public IConcurrentJointElementsSelectionProfilePropertyGridViewModel PropertyGridViewModel { get; }
    public IEditJointElementsSelectionRulesViewModel SelectionRulesViewModel { get; }
    public IReadOnlyList<FilteringTreeViewItemNode> ElementsTemplate { get; }
    public ConstantList<string> ProfileIssues { get; }

    public ITemplateConfigurationTreeViewItem? SelectedTreeItem
    {
        get => _selectedTreeItem;
        set
        {
            // Reference equality: assigning the same item raises no notification and pushes
            // nothing.
            if (ReferenceEquals(_selectedTreeItem, value)) return;

            _selectedTreeItem = value;
            OnPropertyChanged();

            // When the handler below sets this property, the flag is already true: the UI is
            // notified, but the selection is not pushed back into the rules editor.
            if (_isSynchronizingSelection) return;

            _isSynchronizingSelection = true;
            try
            {
                PushTreeSelectionToSelectionRulesViewModel();
            }
            finally
            {
                _isSynchronizingSelection = false;
            }
        }
    }

    /// <summary>
    /// Rule items are matched first; any other item, including null, clears the rules editor's
    /// specific item, and that also clears its selected rule.
    /// </summary>
    private void PushTreeSelectionToSelectionRulesViewModel()
    {
        switch (_selectedTreeItem)
        {
            case IJointElementSelectionRuleItem ruleItem:
                SelectionRulesViewModel.SelectRule(ruleItem);
                break;
            case ISpecificJointElementSelectionProfileTreeItem specificItem:
                SelectionRulesViewModel.SetSpecificJointElementSelectionProfileTreeItem(specificItem);
                break;
            default:
                SelectionRulesViewModel.SetSpecificJointElementSelectionProfileTreeItem(null);
                break;
        }
    }

    private void OnSelectionRulesViewModelPropertyChanged(object? sender, PropertyChangedEventArgs args)
    {
        // Only changes to the selected rule are mirrored into the tree.
        if (args.PropertyName != nameof(IEditJointElementsSelectionRulesViewModel.SelectedRule)) return;
        if (_isSynchronizingSelection) return;

        // When no rule is selected, the tree selection falls back to the specific profile item; if
        // that is also null, the tree selection is left unchanged.
        var ruleItem = (ITemplateConfigurationTreeViewItem?)SelectionRulesViewModel.SelectedRule?.RuleItem
                     ?? SelectionRulesViewModel.SpecificJointElementSelectionProfileTreeItem;
        if (ruleItem is null) return;

        _isSynchronizingSelection = true;
        try
        {
            SelectedTreeItem = ruleItem;
        }
        finally
        {
            _isSynchronizingSelection = false;
        }
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
