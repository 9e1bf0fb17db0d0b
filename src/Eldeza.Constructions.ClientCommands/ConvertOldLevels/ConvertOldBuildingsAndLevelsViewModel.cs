using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Eldeza.Constructions.ClientCommands.Resources;
using Eldeza.Constructions.ClientLogic;
using Eldeza.Constructions.ClientLogic.OldLevelsConversion;
using Eldeza.Constructions.Commands.OldLevelsConversion;
using Eldeza.Windows.Input;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using ConstructionKind = Eldeza.ModelsRepository.BasicData.Constructions.ConstructionKind;

namespace Eldeza.Constructions.ClientCommands.ConvertOldLevels;

/// <summary>What the dialog is showing and doing.</summary>
public sealed class ConvertOldBuildingsAndLevelsViewModel: INotifyPropertyChanged
{
    ///<summary>Builds the ViewModel around <paramref name="analysis"/>.</summary>
    public ConvertOldBuildingsAndLevelsViewModel
    (
        OldBuildingsAndLevelsAnalysis analysis
    )
    {
        Guard.ThrowIf.Argument.IsNull(analysis);

        _analysis = analysis;
        // The tree is created before the proposal and before ShowProposal, because ShowProposal
        // syncs it; the tree keeps the owner so new nodes can call back into this view model.
        _nodeTree = new ConstructionNodeTree(owner: this);

        Proposal = OldBuildingsAndLevelsConversionProposal.Create(analysis);

        MergeCommand = new DelegateCommand(_ => Merge());
        MakeTypicalCommand = new DelegateCommand(_ => MakeTypical());
        RestoreInitialProposalCommand = new DelegateCommand(_ => RestoreInitialProposal());

        var filterExistingChangesByUser = new DelegateCommand
        (
            _ => SetTreeFilter(!IsTreeLimitedToExistingChanges)
        );
        _existingChangesNotice = new ChangesNoticeViewModel
        (
            Strings.ConvertOldLevelsChangedExistingNotice,
            filterExistingChangesByUser
        );
        var filterRootChangesByUser = new DelegateCommand
        (
            _ => SetProductsFilter(!IsProductsLimitedToRootChanges)
        );
        _rootChangesNotice = new ChangesNoticeViewModel
        (
            Strings.ConvertOldLevelsRootChangeNotice,
            filterRootChangesByUser
        );

        // ShowProposal must run before the selection error descriptions are found, since the
        // descriptions query the proposal that ShowProposal has just shown; with no selection they
        // are found for an empty list of constructions.
        ShowProposal();
        FindSelectionErrorDescriptions();
    }

    ///<summary>Raised when a property ot this ViewModel changes.</summary>
    public event PropertyChangedEventHandler? PropertyChanged;

    ///<summary>The part of the conversion that is explained here.</summary>
    public OldBuildingsAndLevelsConversionProposal Proposal { get; private set; }

    ///<summary>The levels the user decides what to create: the earlier unconvertable levels together with their building.</summary>
    public IReadOnlyList<ConstructionNodeViewModel> Tree => _nodeTree.Roots;

    ///<summary>The nodes of the building structure the user has selected. Empty when nothing is selected.</summary>
    public IReadOnlyList<object> SelectedNodes
    {
        get => _selectedNodes;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);

            // The views may report the same selection in another order; OrderBySelection keeps the
            // earlier order so the merge target and the descriptions stay stable while the user
            // extends a selection.
            _selectedNodes = OrderBySelection(value.ToReadOnly());
            OnSelectionChanged();
        }
    }

    ///<summary>The single selected node, if exactly one node is selected; otherwise null. Separating or replacing a typical level needs it.</summary>
    public ConstructionNodeViewModel? SelectedNode => _selectedNodes.Count == 1 ? _selectedNodes[0] : null;

    ///<summary>Describes what is selected: both the source that the editors below are working with, and the number of selected levels or buildings.</summary>
    public string SelectionText =>
        _selectedNodes.Count == 0 ?
            Strings.ConvertOldLevelsSelectConstruction :
            string.Format
            (
                provider: CultureInfo.CurrentCulture,
                format: Strings.ConvertOldLevelsSelected,
                arg0: DescribeSelectedCount()
            );

    ///<summary>True when the merge editor has something to merge.</summary>
    public bool IsSeveralSelected => _selectedNodes.Count > 1;

    ///<summary>True when the model allows merging the selection.</summary>
    public bool CanMerge => _mergeErrorDescription == null;

    ///<summary>Why the merge cannot be done; empty when it can.</summary>
    public string MergeErrorDescription => _mergeErrorDescription ?? string.Empty;

    ///<summary>The single thing where the result of the merge is reported: what it will be named, or why it cannot be done.</summary>
    public string MergeNote => _mergeErrorDescription ?? DescribeMerge();

    ///<summary>True when the model allows making the selection typical.</summary>
    public bool CanMakeTypical => _makeTypicalErrorDescription == null;

    ///<summary>Why the selection cannot be made typical; empty when it can.</summary>
    public string MakeTypicalErrorDescription => _makeTypicalErrorDescription ?? string.Empty;

    ///<summary>Whether the user has opened the advice on how to find out what a changed level will turn into.</summary>
    internal bool IsAdviceExpanded { get; set; }

    ///<summary>Merges the selected levels into one.</summary>
    public ICommand MergeCommand { get; }

    ///<summary>Makes the selected levels typical.</summary>
    public ICommand MakeTypicalCommand { get; }

    ///<summary>Puts the conversion plan back to the initial one, pushing the changes made manually aside, before the manual changing begins.</summary>
    public ICommand RestoreInitialProposalCommand { get; }

    ///<summary>True when the conversion plan differs from the initial one.</summary>
    public bool CanRestoreInitialProposal { get; private set; }

    ///<summary>The ways to take a level's product that several levels can take together: until there is one, or at the level.</summary>
    public IReadOnlyList<LevelProductChoiceViewModel> CommonLevelProductChoices { get; private set; }

    ///<summary>The sites, buildings and levels that will be created.</summary>
    public string CreatedConstructionsSummary
    {
        get
        {
            // At most three parts are added: sites, buildings and levels, each only when its count
            // is above zero.
            var parts = new List<string>(capacity: 3);

            AddCountedPart(parts, count: Proposal.NewSiteCount, formsName: "SitesCounted");
            AddCountedPart(parts, count: Proposal.NewBuildingCount, formsName: "BuildingsCounted");
            AddCountedPart(parts, count: Proposal.NewLevelCount, formsName: "LevelsCounted");

            // For example, 0 sites, 2 buildings and 5 levels give two parts joined as "2
            // buildings, 5 levels" inside the "will be created" text; all three counts at zero
            // give the "nothing new" text instead.
            return parts.Count > 0 ?
                string.Format(provider: CultureInfo.CurrentCulture, format: Strings.ConvertOldLevelsWillBeCreated, arg0: JoinSummaryParts(parts.ToReadOnly())) :
                Strings.ConvertOldLevelsNothingNew;
        }
    }

    ///<summary>Whether the conversion can be completed: every level or building will have a name.</summary>
    public bool CanConvert => _convertErrorDescription == null;

    ///<summary>Why the conversion cannot be completed; empty when it can.</summary>
    public string ConvertErrorDescription => _convertErrorDescription ?? string.Empty;

    ///<summary>The single thing where the guidance on what should be changed and the errors whereby the result cannot be saved are reported.</summary>
    public string Hint =>
        _convertErrorDescription ??
        (
            Proposal.ConvertedProductCount > 0 ?
                Strings.ConvertOldLevelsHint :
                Strings.ConvertOldLevelsReferencesOnlyNotConvertedHint
        );

    ///<summary>The Products whose converted structure reuses places for structures replacing the old construction.</summary>
    public IReadOnlyList<ProposedProductViewModel> Products { get; private set; }

    ///<summary>True when the Products whose converted structure reuses places for structures replacing the old construction is expanded.</summary>
    public bool IsProductsSectionExpanded
    {
        get => _isProductsSectionExpanded;
        set
        {
            // Returning on an unchanged value keeps the user-toggled flag from being set by a
            // binding that merely writes back the same value.
            if (_isProductsSectionExpanded == value)
            {
                return;
            }

            _isProductsSectionExpanded = value;
            // Once set, this flag is never cleared here, so later refreshes stop expanding or
            // collapsing the section automatically, even across restoring the initial proposal.
            _isProductsSectionToggledByUser = true;

            OnPropertyChanged();
        }
    }

    internal bool IsTreeLimitedToExistingChanges { get; private set; }

    private bool IsProductsLimitedToRootChanges { get; set; }

    ///<summary>True when <see cref="Notices"/> contains something to point out; the notices are empty while nothing has changed yet, and then there is nothing to show about them.</summary>
    public bool HasNotices => _notices.Count > 0;

    ///<summary>The changes that can be pointed out apart from the building structure, in the order of showing them.</summary>
    public IReadOnlyList<ChangesNoticeViewModel> Notices => _notices;

    private readonly ChangesNoticeViewModel _existingChangesNotice;
    private readonly ChangesNoticeViewModel _rootChangesNotice;

    ///<summary>Recomputes what the filters on the nodes shown by these filters show; called only when the filters are turned on, the nodes that either have changed or need to be reached for them are marked in advance, once instead of during each filtering.</summary>
    private void MarkNodesInFilter()
    {
        // The nodes are copied into a list because the second pass walks them backwards, children
        // before their parents.
        var nodesInTreeOrder = new List<ConstructionNodeViewModel>(_nodeTree.SelectInTreeOrder());
        var nodesWithinChange = new HashSet<ConstructionNodeViewModel>();

        // The first pass goes parents first, so a node added to an existing construction, or lying
        // below one, passes membership down to all its descendants one level at a time.
        foreach (var node in nodesInTreeOrder)
        {
            if (node.IsAddedToExisting || nodesWithinChange.Contains(item: node))
            {
                nodesWithinChange.Add(item: node);

                foreach (var child in node.Children)
                {
                    nodesWithinChange.Add(item: child);
                }
            }
        }

        var nodesWithinChangeBelow = new HashSet<ConstructionNodeViewModel>();

        // The second pass goes children first, so a parent is in the filter when any child already
        // is; this keeps the path from the roots down to each change visible.
        for (var position = nodesInTreeOrder.Count - 1; position >= 0; position--)
        {
            var node = nodesInTreeOrder[index: position];

            // A node is in the filter when it lies within a change, receives new children itself,
            // or is an ancestor of such a node.
            var isWithinChange = nodesWithinChange.Contains(item: node) || node.ReceivesNewChildren || HasChildAmong(node: node, nodes: nodesWithinChangeBelow);
            node.SetInFilter(isWithinChange);

            if (isWithinChange)
            {
                nodesWithinChangeBelow.Add(item: node);
            }
        }
    }

    private static bool HasChildAmong(ConstructionNodeViewModel node, ReadOnlySet<ConstructionNodeViewModel> nodes)
    {
        foreach (var child in node.Children)
        {
            if (nodes.Contains(child))
            {
                return true;
            }
        }

        return false;
    }

    private void SetTreeFilter(bool isFiltered)
    {
        // Marking happens only when the filter is turned on; turning it off shows every node and
        // needs no marks.
        if (isFiltered)
        {
            MarkNodesInFilter();
        }

        IsTreeLimitedToExistingChanges = isFiltered;

        foreach (var node in _nodeTree.Nodes)
        {
            node.RefreshFilter(isFiltered);
        }

        RefreshNotices();

        // When the filter hides the selection, or nothing is selected, the first node in tree
        // order that receives new children is selected so the editors have something visible to
        // work on; if none exists, the selection is left as it is.
        if (isFiltered && (_selectedNodes.Count == 0 || _selectedNodes.Exists(node => !node.IsShownInTree)))
        {
            var nodeToSelect = _nodeTree.SelectInTreeOrder().FirstOrDefault(predicate: node => node.ReceivesNewChildren);

            if (nodeToSelect != null)
            {
                _selectedNodes = new List<ConstructionNodeViewModel>{ nodeToSelect };
                OnPropertyChanged(nameof(SelectedNodes));
                OnSelectionChanged();
            }
        }
    }

    private void SetProductsFilter(bool isFiltered)
    {
        IsProductsLimitedToRootChanges = isFiltered;
        RefreshNotices();

        // Turning the products filter on also expands the section so its effect is visible,
        // without marking the section as toggled by the user.
        if (isFiltered && !_isProductsSectionExpanded)
        {
            _isProductsSectionExpanded = true;
            OnPropertyChanged(nameof(IsProductsSectionExpanded));
        }

        RefreshProducts();
    }

    private void RefreshChangeFilters(ConstructionNodeViewModel nodeToSelect)
    {
        if (IsTreeLimitedToExistingChanges)
        {
            // The marks are recomputed only while something still receives new children; otherwise
            // the filter is turned off below and the marks are not needed.
            if (Proposal.ExistingConstructionsReceivingNewChildrenCount > 0)
            {
                MarkNodesInFilter();
            }

            // The tree filter stays on only while there are changes to show and the node about to
            // be selected is visible under it; otherwise the selection would be hidden.
            IsTreeLimitedToExistingChanges = Proposal.ExistingConstructionsReceivingNewChildrenCount > 0 && nodeToSelect.IsShownInTree;
        }

        // The products filter is turned off once no root product is replaced, since it would then
        // show an empty list.
        if (IsProductsLimitedToRootChanges && Proposal.ReplacedRootProductCount == 0)
        {
            IsProductsLimitedToRootChanges = false;
        }

        RefreshNotices();
    }

    private void RefreshNotices()
    {
        _existingChangesNotice.Refresh(count: Proposal.ExistingConstructionsReceivingNewChildrenCount, isLimited: IsTreeLimitedToExistingChanges);
        _rootChangesNotice.Refresh(count: Proposal.ReplacedRootProductCount, isLimited: IsProductsLimitedToRootChanges);

        ShowOrHideNotice(notice: _existingChangesNotice, positionIfShown: 0);
        // The root notice goes after the existing-changes notice when that one is shown and first
        // otherwise, so the notices keep a fixed order whichever of them appears.
        ShowOrHideNotice(notice: _rootChangesNotice, positionIfShown: _existingChangesNotice.HasChanges ? 1 : 0);

        OnPropertyChanged(nameof(HasNotices));
    }

    private readonly ObservableCollection<ChangesNoticeViewModel> _notices = new();

    private void ShowOrHideNotice(ChangesNoticeViewModel notice, int positionIfShown)
    {
        var isShown = _notices.Contains(notice);

        // Inserting only when absent and removing only when present keeps each notice in the
        // collection at most once.
        if (notice.HasChanges && !isShown)
        {
            _notices.Insert(index: positionIfShown, item: notice);
        }
        else if (!notice.HasChanges && isShown)
        {
            _notices.Remove(item: notice);
        }
    }

    private void RefreshConvertState()
    {
        _convertErrorDescription = FindConvertErrorDescription();

        OnPropertyChanged(nameof(CanConvert));
        OnPropertyChanged(nameof(ConvertErrorDescription));
        OnPropertyChanged(nameof(Hint));
    }

    private void RefreshProducts()
    {
        Products = DescribeProducts();

        OnPropertyChanged(nameof(Products));

        //Expanded by default when they are to be checked; closed again when they went away and the user has not toggled them themselves.

        if (!_isProductsSectionToggledByUser)
        {
            // The section follows whether there is a root construction to check only until the
            // user toggles it themselves.
            _isProductsSectionExpanded = HasRootConstructionToCheck();
            OnPropertyChanged(nameof(IsProductsSectionExpanded));
        }
    }

    private bool HasRootConstructionToCheck()
    {
        foreach (var product in Proposal.Products.ToReadOnly())
        {
            if
            (
                product.TryGetRootConstructionInsertionError(out _) ||
                product.TryGetNotConvertedOldBuildingsAndLevelsNotice(out _)
            )
            {
                return true;
            }

            // A product counts as needing a check when it takes part in the conversion and its
            // root construction has a role other than Rest.
            if (!product.IsOutsideConversion && product.TryGetRootConstruction(out var rootConstruction) && rootConstruction.Role != ConversionRole.Rest)
            {
                return true;
            }
        }

        return false;
    }

    private bool IsRootOfAnyProduct(ProposedConstruction construction)
    {
        foreach (var product in Proposal.Products.ToReadOnly())
        {
            if (product.TryGetRootConstruction(out var rootConstruction) && ReferenceEquals(rootConstruction, construction))
            {
                return true;
            }
        }

        return false;
    }

    ///<summary>Selects the products whose converted structure takes its root from <paramref name="construction"/>.</summary>
    internal List<ProposedProduct> SelectProductsRootedAt(ProposedConstruction construction)
    {
        Guard.ThrowIf.Argument.IsNull(construction);

        var products = new List<ProposedProduct>();

        foreach (var product in Proposal.Products.ToReadOnly())
        {
            if (product.TryGetRootConstruction(out var rootConstruction) && ReferenceEquals(rootConstruction, construction))
            {
                products.Add(item: product);
            }
        }

        return products;
    }

    private List<ProposedProductViewModel> DescribeProducts()
    {
        var products = new List<ProposedProductViewModel>(capacity: Proposal.Products.Count);

        foreach (var product in Proposal.Products.ToReadOnly())
        {
            // Products outside the conversion are never listed; with the root-changes filter on,
            // only products with a replaced root construction are listed as well.
            if (product.IsOutsideConversion)
            {
                continue;
            }

            if (IsProductsLimitedToRootChanges && !product.TryGetReplacedRootConstruction(out _))
            {
                continue;
            }

            products.Add(item: new ProposedProductViewModel(product));
        }

        return products;
    }

    private string? FindConvertErrorDescription()
    {
        // Nothing to convert is reported only when no product is converted and some product has a
        // root insertion error; the unnamed check comes second, so this message wins when both
        // apply.
        if (Proposal.ConvertedProductCount == 0 && HasProductWithRootConstructionInsertionError())
        {
            return Strings.ConvertOldLevelsNothingToConvert;
        }

        if (Proposal.HasUnnamedConstruction())
        {
            // The message is formatted with the caption used for untitled constructions, so the
            // user can find them in the tree by that caption.
            return string.Format
            (
                provider: CultureInfo.CurrentCulture,
                format: Strings.ConvertOldLevelsUnnamedConstructions,
                arg0: ClientLogic.Resources.Strings.Untitled
            );
        }

        return null;
    }

    private bool HasProductWithRootConstructionInsertionError()
    {
        foreach (var product in Proposal.Products.ToReadOnly())
        {
            if (product.TryGetRootConstructionInsertionError(out _))
            {
                return true;
            }
        }

        return false;
    }

    private List<ConstructionNodeViewModel> _selectedNodes = [];

    ///<summary>Keeps the earlier order of the nodes that stay selected and appends the newly selected ones, so the order does not depend on the order in which the views report the selection.</summary>
    private List<ConstructionNodeViewModel> OrderBySelection(ReadOnlyList<object> value)
    {
        // Items that are not construction nodes are ignored; the set also drops nodes reported
        // twice.
        var valueIds = new HashSet<ConstructionNodeViewModel>();

        foreach (object item in value)
        {
            if (item is ConstructionNodeViewModel node)
            {
                valueIds.Add(item: node);
            }
        }

        var ordered = new List<ConstructionNodeViewModel>(capacity: valueIds.Count);

        // Removing from the set while keeping the earlier order ensures each node is added only
        // once across both passes.
        foreach (var node in _selectedNodes)
        {
            if (valueIds.Remove(item: node))
            {
                ordered.Add(item: node);
            }
        }

        //Whatever the selection has that was not selected before, keeping the order it was reported in.

        foreach (object item in value)
        {
            if (item is ConstructionNodeViewModel node && valueIds.Remove(item: node))
            {
                ordered.Add(item: node);
            }
        }

        return ordered;
    }

    ///<summary>The single thing where the result of the selection is reported: the number the editors are working with.</summary>
    private string DescribeSelectedCount()
    {
        // Only called with at least one node selected; SelectionText checks the count first.
        var kind = _selectedNodes[0].Kind;
        // Counting distinct constructions, not nodes, because a construction can be shown by
        // several nodes with different other insertions.
        var count = new HashSet<ProposedConstruction>(collection: SelectConstructions()).Count;

        // When the selected nodes are of mixed kinds no noun fits, so the bare number is returned.
        if (_selectedNodes.Any(node => node.Kind != kind))
        {
            return count.ToString(CultureInfo.CurrentCulture);
        }

        string formsName = kind switch
        {
            ConstructionKind.Building => "BuildingsCounted",
            ConstructionKind.Level => "LevelsCounted",
            ConstructionKind.Site or ConstructionKind.Site4Cad or ConstructionKind.Item4Division => "ConstructionsCounted",
            _ => throw new InvalidEnumArgumentException(argumentName: nameof(kind), invalidValue: (int)kind, enumClass: typeof(ConstructionKind)),
        };

        return StringsCountedNouns.Format(count: count, formsName: formsName);
    }

    ///<summary>The other insertion of the selected node that shows <paramref name="construction"/>; <see langword="null"/> when no selected node shows it.</summary>
    private ProposedConstruction? FindOtherInsertionOfSelectedNode(ProposedConstruction construction)
    {
        foreach (var node in _selectedNodes)
        {
            if (ReferenceEquals(node.Construction, construction))
            {
                return node.OtherInsertion;
            }
        }

        return null;
    }

    private void RefreshAfterChange(ProposedConstruction constructionToSelect, ProposedConstruction? otherInsertion)
    {
        _nodeTree.Sync(Proposal.ShownTops);

        // The other insertion is kept only when the tree still has a node for that pair after
        // syncing; otherwise the node shown without an other insertion is selected.
        var shownInserted = otherInsertion != null && _nodeTree.Contains(construction: constructionToSelect, otherInsertion: otherInsertion);

        // Get creates the node if the sync did not place it, so there is always a node to select.
        var nodeToSelect = _nodeTree.Get(construction: constructionToSelect, otherInsertion: shownInserted ? otherInsertion : null);

        // The filters are refreshed with the node to select before the nodes are refreshed, so a
        // filter that would hide that node is turned off first.
        RefreshChangeFilters(nodeToSelect);

        RefreshLevelProductChoices();
        RefreshAllNodes();
        RefreshProducts();

        OnPropertyChanged(nameof(CreatedConstructionsSummary));

        RefreshConvertState();

        // The selection is replaced only after everything else is refreshed, since the old
        // selection may refer to nodes the sync removed.
        _selectedNodes = [nodeToSelect];
        OnPropertyChanged(nameof(SelectedNodes));
        OnSelectionChanged();
    }

    private void RefreshAllNodes()
    {
        foreach (var node in _nodeTree.Nodes)
        {
            node.RefreshAll();
        }
    }

    private void RefreshAfterNameOrNumberEdit(ConstructionNodeViewModel editedNode)
    {
        foreach (var node in _nodeTree.Nodes)
        {
            // The edited node refreshes its caption; nodes of the same construction under other
            // insertions refresh name and number; after a level edit other levels refresh
            // discrepancies, which may depend on level names or numbers.
            if (ReferenceEquals(node, editedNode))
            {
                node.RefreshCaption();
                continue;
            }

            if (node.Construction.CoincidesWith(editedNode.Construction))
            {
                node.RefreshNameAndNumber();
                continue;
            }

            if (editedNode.Kind == ConstructionKind.Level && node.Kind == ConstructionKind.Level)
            {
                node.RefreshDiscrepancies();
            }
        }
    }

    private void RefreshAfterTypicalLevelsChange()
    {
        RefreshLevelProductChoices();

        foreach (var node in _nodeTree.Nodes)
        {
            node.RefreshTypicalLevel();
        }

        OnSelectionChanged();
    }

    private void RefreshTypicalLevelLabels(ProposedTypicalLevel? typicalLevel)
    {
        // A construction without a typical level has no labels to refresh.
        if (typicalLevel == null)
        {
            return;
        }

        foreach (var node in _nodeTree.Nodes)
        {
            if (ReferenceEquals(node.Construction.TypicalLevel, typicalLevel))
            {
                node.RefreshTypicalLevel();
            }
        }
    }

    private void RefreshLevelProductChoices()
    {
        CommonLevelProductChoices = DescribeCommonLevelProductChoices();
        OnPropertyChanged(nameof(CommonLevelProductChoices));
    }

    private List<LevelProductChoiceViewModel> DescribeCommonLevelProductChoices()
    {
        // The own-level choice always comes first, followed by one choice per typical level; the
        // capacity counts that extra first choice.
        var choices = new List<LevelProductChoiceViewModel>(capacity: Proposal.TypicalLevels.Count + 1)
        {
            new(Strings.ConvertOldLevelsOwnLevel, (ProposedTypicalLevel?)null),
        };

        foreach (var typicalLevel in Proposal.TypicalLevels.ToReadOnly())
        {
            choices.Add(new LevelProductChoiceViewModel(typicalLevel.Name, typicalLevel));
        }

        return choices;
    }

    private string? FindMergeErrorDescription()
    {
        return Proposal.CanMerge(SelectConstructions(), out string? errorDescription) ?
            null :
            errorDescription;
    }

    private string? FindMakeTypicalErrorDescription()
    {
        return Proposal.CanMakeTypical(SelectConstructions(), out string? errorDescription) ?
            null :
            errorDescription;
    }

    private List<ProposedConstruction> SelectConstructions()
    {
        return _selectedNodes.ConvertAll(node => node.Construction);
    }

    private string DescribeMerge()
    {
        // The merge description is only read when the merge error is null, so there is a selection
        // the proposal accepts for merging.
        var mergeTarget = OldBuildingsAndLevelsConversionProposal.SelectMergeTarget(SelectConstructions());
        var mergedName = ConstructionCaptions.JoinNameAndNumber(mergeTarget.Name, mergeTarget.Number);

        return string.Format
        (
            provider: CultureInfo.CurrentCulture,
            format: Strings.ConvertOldLevelsMergeNote,
            arg0: mergedName
        );
    }

    private void MarkProposalChanged()
    {
        // Returns early so the change notification is raised only on the first change after the
        // initial proposal.
        if (CanRestoreInitialProposal)
        {
            return;
        }

        CanRestoreInitialProposal = true;
        OnPropertyChanged(nameof(CanRestoreInitialProposal));
    }

    private static void AddCountedPart(List<string> parts, int count, string formsName)
    {
        if (count > 0)
        {
            parts.Add(item: StringsCountedNouns.Format(count, formsName));
        }
    }

    [Localizable(isLocalizable: false)]
    private static string JoinSummaryParts(ReadOnlyList<string> parts)
    {
        // The separator is not localized, as the attribute states.
        return string.Join(", ", parts.AsEnumerable());
    }

    private void OnSelectionChanged()
    {
        // The error descriptions are recomputed before the notifications, because CanMerge,
        // MergeNote and the other properties read them.
        FindSelectionErrorDescriptions();

        OnPropertyChanged(nameof(SelectedNode));
        OnPropertyChanged(nameof(SelectionText));
        OnPropertyChanged(nameof(IsSeveralSelected));
        OnPropertyChanged(nameof(CanMerge));
        OnPropertyChanged(nameof(MergeErrorDescription));
        OnPropertyChanged(nameof(MergeNote));
        OnPropertyChanged(nameof(CanMakeTypical));
        OnPropertyChanged(nameof(MakeTypicalErrorDescription));
    }

    private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    private void RestoreInitialProposal()
    {
        //Stops referring to constructions of the plan being thrown away.
        _selectedNodes = [];
        OnPropertyChanged(nameof(SelectedNodes));

        // A new proposal is built from the same analysis, so every construction of the previous
        // one is replaced and the tree sync below drops their nodes.
        Proposal = OldBuildingsAndLevelsConversionProposal.Create(_analysis);
        CanRestoreInitialProposal = false;

        IsTreeLimitedToExistingChanges = false;
        IsProductsLimitedToRootChanges = false;

        //The choices of existing level products belong to the plan just thrown away.
        _choiceByExistingLevelProduct.Clear();

        ShowProposal();

        // After restoring, the first node in tree order with the Rest role is selected, or nothing
        // when there is none.
        var nodeToSelect = _nodeTree.SelectInTreeOrder()
            .FirstOrDefault(predicate: node => node.Construction.Role == ConversionRole.Rest);

        _selectedNodes = nodeToSelect == null ? [] : [nodeToSelect];
        FindSelectionErrorDescriptions();

        //Every property may have changed, so all the bindings are refreshed at once.
        OnPropertyChanged(string.Empty);
    }

    [MemberNotNull(nameof(CommonLevelProductChoices), nameof(Products))]
    private void ShowProposal()
    {
        // Syncing first so the descriptions and notices below refer to the nodes of the proposal
        // now shown.
        _nodeTree.Sync(Proposal.ShownTops);

        CommonLevelProductChoices = DescribeCommonLevelProductChoices();
        Products = DescribeProducts();

        _convertErrorDescription = FindConvertErrorDescription();

        RefreshNotices();

        // Only the field is set, with no notification; the constructor needs none, and
        // RestoreInitialProposal raises a notification for every property afterwards.
        if (!_isProductsSectionToggledByUser)
        {
            _isProductsSectionExpanded = HasRootConstructionToCheck();
        }
    }

    private readonly Dictionary<ExistingLevelProduct, LevelProductChoiceViewModel> _choiceByExistingLevelProduct = new();

    private void FindSelectionErrorDescriptions()
    {
        _mergeErrorDescription = FindMergeErrorDescription();
        _makeTypicalErrorDescription = FindMakeTypicalErrorDescription();
    }

    private void Merge()
    {
        var selectedConstructions = SelectConstructions();

        // The command runs regardless of CanMerge in the view, so the check is repeated and the
        // call does nothing when merging is not allowed.
        if (!Proposal.CanMerge(selectedConstructions, out _))
        {
            return;
        }

        var mergeTarget = Proposal.Merge(selectedConstructions);

        MarkProposalChanged();
        // The other insertion is looked up among the selected nodes so the merge target stays
        // selected under the same parent it was picked under, when that node still exists.
        RefreshAfterChange(constructionToSelect: mergeTarget, otherInsertion: FindOtherInsertionOfSelectedNode(construction: mergeTarget));
    }

    private void MakeTypical()
    {
        var selectedConstructions = SelectConstructions();

        // As with merging, a selection that cannot be made typical is ignored.
        if (!Proposal.CanMakeTypical(selectedConstructions, out _))
        {
            return;
        }

        Proposal.MakeTypical(selectedConstructions);

        MarkProposalChanged();
        RefreshAfterTypicalLevelsChange();
    }

    internal void Rename(ConstructionNodeViewModel node, string name)
    {
        Guard.ThrowIf.Argument.IsNull(node);
        Guard.ThrowIf.Argument.IsNull(name);

        Proposal.Rename(node.Construction, name);
        MarkProposalChanged();
        RefreshAfterNameOrNumberEdit(node);

        RefreshTypicalLevelLabels(node.Construction.TypicalLevel);

        RefreshConvertState();

        // The product list shows root construction names, so it is rebuilt only when the renamed
        // construction is the root of some product.
        if (IsRootOfAnyProduct(node.Construction))
        {
            RefreshProducts();
        }
    }

    internal void SetNumber(ConstructionNodeViewModel node, string number)
    {
        Guard.ThrowIf.Argument.IsNull(node);
        Guard.ThrowIf.Argument.IsNull(number);

        Proposal.SetNumber(node.Construction, number);
        MarkProposalChanged();
        RefreshAfterNameOrNumberEdit(node);
        RefreshTypicalLevelLabels(node.Construction.TypicalLevel);
    }

    internal void SetLevelProduct(ConstructionNodeViewModel node, LevelProductChoiceViewModel choice)
    {
        Guard.ThrowIf.Argument.IsNull(node);
        Guard.ThrowIf.Argument.IsNull(choice);

        var existingLevelProduct = choice.ExistingLevelProduct;

        // A choice carries either an existing level product or a typical level; a null typical
        // level means the level gets its own product.
        if (existingLevelProduct != null)
        {
            Proposal.SetExistingLevelProduct(node.Construction, existingLevelProduct);
        }
        else
        {
            Proposal.SetTypicalLevel(node.Construction, choice.TypicalLevel);
        }

        MarkProposalChanged();
        RefreshAfterTypicalLevelsChange();
    }

    ///<summary>The common choices, plus a choice for each existing level product that <paramref name="level"/> can take.</summary>
    internal IReadOnlyList<LevelProductChoiceViewModel> SelectLevelProductChoices(ProposedConstruction level)
    {
        Guard.ThrowIf.Argument.IsNull(level);

        var existingLevelProducts = Proposal.SelectExistingLevelProducts(level);

        if (existingLevelProducts.Count == 0)
        {
            // With no existing level products the shared common list is returned as is, not a
            // copy.
            return CommonLevelProductChoices;
        }

        var choices = new List<LevelProductChoiceViewModel>(capacity: CommonLevelProductChoices.Count + existingLevelProducts.Count);
        choices.AddRange(collection: CommonLevelProductChoices);

        foreach (var existingLevelProduct in existingLevelProducts)
        {
            // Choices for existing level products are cached so the same object is returned each
            // time; a combo box binding can then match the current choice by reference. The cache
            // is cleared when the proposal is restored.
            if (!_choiceByExistingLevelProduct.TryGetValue(key: existingLevelProduct, out var choice))
            {
                choice = new LevelProductChoiceViewModel(existingLevelProduct);
                _choiceByExistingLevelProduct.Add(key: existingLevelProduct, choice);
            }

            choices.Add(item: choice);
        }

        return choices;
    }

    internal void Separate(ReplacedOldBuildingOrLevel oldBuildingOrLevel)
    {
        Guard.ThrowIf.Argument.IsNull(oldBuildingOrLevel);

        var separated = Proposal.Separate(oldBuildingOrLevel);

        MarkProposalChanged();
        RefreshAfterChange(constructionToSelect: separated, otherInsertion: null);
    }

    internal void MoveToExistingLevel(ReplacedOldBuildingOrLevel oldLevel, ProposedConstruction existingLevel)
    {
        Guard.ThrowIf.Argument.IsNull(oldLevel);
        Guard.ThrowIf.Argument.IsNull(existingLevel);

        Proposal.MoveToExistingLevel(oldLevel, existingLevel);

        MarkProposalChanged();
        RefreshAfterChange(constructionToSelect: existingLevel, otherInsertion: null);
    }

    internal void MoveToNewLevel(ReplacedOldBuildingOrLevel oldLevel)
    {
        Guard.ThrowIf.Argument.IsNull(oldLevel);

        var newLevel = Proposal.MoveToNewLevel(oldLevel);

        MarkProposalChanged();
        RefreshAfterChange(constructionToSelect: newLevel, otherInsertion: null);
    }

    private readonly OldBuildingsAndLevelsAnalysis _analysis;
    private readonly ConstructionNodeTree _nodeTree;

    private bool _isProductsSectionExpanded;
    private bool _isProductsSectionToggledByUser;
    private string? _convertErrorDescription;
    private string? _mergeErrorDescription;
    private string? _makeTypicalErrorDescription;

    //Holds the nodes of the tree, keyed by the construction each node shows and its other insertion.
    private sealed class ConstructionNodeTree
    {
        #region constructors

        internal ConstructionNodeTree(ConvertOldBuildingsAndLevelsViewModel owner)
        {
            Guard.ThrowIf.Argument.IsNull(owner);

            _owner = owner;
        }

        #endregion

        #region properties

        internal IReadOnlyList<ConstructionNodeViewModel> Roots => _roots;

        ///<summary>All the nodes the tree currently consists of; used to refresh them.</summary>
        internal Dictionary<(ProposedConstruction Construction, ProposedConstruction? OtherInsertion), ConstructionNodeViewModel>.ValueCollection Nodes =>
            _nodeByConstructionAndOtherInsertion.Values;

        #endregion

        #region methods

        ///<summary>The node of <paramref name="construction"/> with <paramref name="otherInsertion"/>, created when there is none yet.</summary>
        internal ConstructionNodeViewModel Get(ProposedConstruction construction, ProposedConstruction? otherInsertion)
        {
            Guard.ThrowIf.Argument.IsNull(construction);

            // A node is identified by the construction together with its other insertion, so one
            // construction can have several nodes at once.
            if (!_nodeByConstructionAndOtherInsertion.TryGetValue(key: (construction, otherInsertion), out var node))
            {
                node = new ConstructionNodeViewModel(construction, otherInsertion, _owner);
                _nodeByConstructionAndOtherInsertion.Add(key: (construction, otherInsertion), value: node);
            }

            return node;
        }

        ///<summary>True when the tree has a node of <paramref name="construction"/> with <paramref name="otherInsertion"/>.</summary>
        internal bool Contains(ProposedConstruction construction, ProposedConstruction otherInsertion)
        {
            Guard.ThrowIf.Argument.IsNull(construction);
            Guard.ThrowIf.Argument.IsNull(otherInsertion);

            return _nodeByConstructionAndOtherInsertion.ContainsKey((construction, otherInsertion));
        }

        ///<summary>Makes the tree match <paramref name="shownTops"/> and their children, reusing the existing nodes and forgetting the ones no longer placed.</summary>
        internal void Sync(IReadOnlyList<ProposedConstruction> shownTops)
        {
            Guard.ThrowIf.Argument.IsNull(shownTops);

            // Nodes that moved are removed first, so that placing afterwards only moves or inserts
            // nodes at their new positions.
            RemoveMovedNodes(shownTops);
            var placedNodes = PlaceNodes(shownTops);
            // Nodes created or reused but not placed are forgotten afterwards, so the dictionary
            // holds only nodes in the tree.
            ForgetNodesOutsideTree(placedNodes);
        }

        ///<summary>Selects the nodes in the order they are shown in the tree: roots first, each with all of its children.</summary>
        internal IEnumerable<ConstructionNodeViewModel> SelectInTreeOrder()
        {
            return SelectInTreeOrder(nodes: _roots);
        }

        ///<summary>The other insertion of the node of <paramref name="construction"/> under <paramref name="parentNode"/>.</summary>
        private static ProposedConstruction? SelectOtherInsertion(ProposedConstruction construction, ConstructionNodeViewModel? parentNode)
        {
            if (parentNode == null)
            {
                //A top-level construction has no other insertion.
                return null;
            }

            // When the construction is of the parent's other insertion, the parent construction
            // becomes the other insertion; otherwise the parent's own other insertion is passed
            // down.
            return construction.IsOfOtherInsertion(parentNode.Construction) ?
                parentNode.Construction :
                parentNode.OtherInsertion;
        }

        //Selects the nodes in the order they are shown: each node comes before its children.
        private static IEnumerable<ConstructionNodeViewModel> SelectInTreeOrder(IReadOnlyList<ConstructionNodeViewModel> nodes)
        {
            var nodesToVisit = new Stack<ConstructionNodeViewModel>();
            // Pushing in reverse order makes the first child pop first, giving a depth-first walk
            // without recursion.
            PushInReverseOrder(nodesToVisit: nodesToVisit, nodes: nodes.ToReadOnly());

            while (nodesToVisit.TryPop(out var node))
            {
                yield return node;

                PushInReverseOrder(nodesToVisit: nodesToVisit, nodes: ((IReadOnlyList<ConstructionNodeViewModel>)node.Children).ToReadOnly());
            }
        }

        private static void PushInReverseOrder(Stack<ConstructionNodeViewModel> nodesToVisit, ReadOnlyList<ConstructionNodeViewModel> nodes)
        {
            for (var position = nodes.Count - 1; position >= 0; position--)
            {
                nodesToVisit.Push(item: nodes[position]);
            }
        }

        //Takes out of the tree the nodes whose construction and other insertion no longer appear under their parent.
        private void RemoveMovedNodes(IReadOnlyList<ProposedConstruction> shownTops)
        {
            var subtrees = new Stack<(ObservableCollection<ConstructionNodeViewModel> Nodes, ConstructionNodeViewModel? ParentNode, IReadOnlyList<ProposedConstruction> Constructions)>();
            subtrees.Push(item: (Nodes: _roots, ParentNode: null, Constructions: shownTops));

            var constructionsOfNodes = new HashSet<(ProposedConstruction Construction, ProposedConstruction? OtherInsertion)>();

            while (subtrees.TryPop(out var subtree))
            {
                // The set is reused for each subtree and holds the keys that are valid under the
                // current parent only.
                constructionsOfNodes.Clear();

                foreach (ProposedConstruction construction in subtree.Constructions.ToReadOnly())
                {
                    var otherInsertion = SelectOtherInsertion(construction: construction, parentNode: subtree.ParentNode);
                    constructionsOfNodes.Add((construction, otherInsertion));
                }

                // Walking backwards keeps positions valid while removing.
                for (var position = subtree.Nodes.Count - 1; position >= 0; position--)
                {
                    var node = subtree.Nodes[index: position];

                    if (!constructionsOfNodes.Contains((node.Construction, node.OtherInsertion)))
                    {
                        subtree.Nodes.RemoveAt(index: position);
                        // Removed nodes are cleared below as well, so their descendants are
                        // dropped from the tree rather than reappearing later.
                        ClearSubtree(node: node);
                    }
                }

                // Only the nodes that stayed are descended into; pushing them in reverse visits
                // them in order.
                for (var position = subtree.Nodes.Count - 1; position >= 0; position--)
                {
                    var node = subtree.Nodes[index: position];
                    subtrees.Push((Nodes: node.Children, ParentNode: node, Constructions: node.Construction.Children));
                }
            }
        }

        //Places the node of each construction at its position under its parent, reusing the nodes that exist already, and returns the nodes placed.
        private HashSet<ConstructionNodeViewModel> PlaceNodes(IReadOnlyList<ProposedConstruction> shownTops)
        {
            var placedNodes = new HashSet<ConstructionNodeViewModel>();
            var subtrees = new Stack<ChildNodesBeingPlaced>();
            subtrees.Push(item: new ChildNodesBeingPlaced(nodes: _roots, parentNode: null, constructions: shownTops));

            // Peeking keeps a subtree on the stack until all of its constructions are taken; the
            // pushed child subtree is finished first, giving a depth-first walk.
            while (subtrees.TryPeek(out var subtree))
            {
                if (!subtree.TryTakeNextConstruction(out var construction))
                {
                    subtrees.Pop();
                    continue;
                }

                var parentNode = subtree.ParentNode;
                var otherInsertion = SelectOtherInsertion(construction: construction, parentNode: parentNode);

                var node = Get(construction: construction, otherInsertion: otherInsertion);

                // The parent construction is set even on reused nodes, since a node can be placed
                // under a different parent construction after a change.
                node.SetParentConstruction(parentNode?.Construction);

                placedNodes.Add(item: node);

                subtree.PlaceTakenConstructionNode(node: node);

                subtrees.Push(item: new ChildNodesBeingPlaced(nodes: node.Children, parentNode: node, constructions: construction.Children));
            }

            return placedNodes;
        }

        //Drops the remembered nodes that were not placed, so they are not reused when the tree is synchronized again.
        private void ForgetNodesOutsideTree(ReadOnlySet<ConstructionNodeViewModel> placedNodes)
        {
            // When every remembered node was placed there is nothing to forget; placed nodes all
            // come from the dictionary, so equal counts mean equal sets.
            if (_nodeByConstructionAndOtherInsertion.Count == placedNodes.Count)
            {
                return;
            }

            // Keys are collected first, because removing from a dictionary while enumerating it
            // throws.
            var constructionsOfNodesOutside = new List<(ProposedConstruction Construction, ProposedConstruction? OtherInsertion)>();

            foreach (var ((construction, otherInsertion), node) in _nodeByConstructionAndOtherInsertion)
            {
                if (!placedNodes.Contains(node))
                {
                    constructionsOfNodesOutside.Add((Construction: construction, OtherInsertion: otherInsertion));
                }
            }

            foreach (var constructionOfNodeOutside in constructionsOfNodesOutside)
            {
                _nodeByConstructionAndOtherInsertion.Remove(key: constructionOfNodeOutside);
            }
        }

        private static void ClearSubtree(ConstructionNodeViewModel node)
        {
            //Empties the children of every node below, so the removed nodes no longer hold one another.
            foreach (var descendant in new List<ConstructionNodeViewModel>(collection: SelectInTreeOrder(nodes: node.Children)))
            {
                descendant.Children.Clear();
            }

            node.Children.Clear();
        }

        #endregion

        //The children of one node being placed in the order of their constructions.
        private sealed class ChildNodesBeingPlaced
        {
            internal ChildNodesBeingPlaced
            (
                ObservableCollection<ConstructionNodeViewModel> nodes,
                ConstructionNodeViewModel? parentNode,
                IReadOnlyList<ProposedConstruction> constructions
            )
            {
                Guard.ThrowIf.Argument.IsNull(nodes);
                Guard.ThrowIf.Argument.IsNull(constructions);

                _nodes = nodes;
                // The nodes present before placing are remembered, so a node is moved when it is
                // already a child and inserted when it is new.
                _nodesBefore = new HashSet<ConstructionNodeViewModel>(nodes);
                _constructions = constructions;

                ParentNode = parentNode;
            }

            ///<summary>The node the subtree is of; <see langword="null"/> for the top level.</summary>
            internal ConstructionNodeViewModel? ParentNode { get; }

            #region methods

            ///<summary>Takes the next child construction, if there is one left.</summary>
            internal bool TryTakeNextConstruction([NotNullWhen(true)] out ProposedConstruction? construction)
            {
                // The position starts at -1, so an empty list of constructions returns false on
                // the first call.
                if (_takenPosition + 1 == _constructions.Count)
                {
                    construction = null;
                    return false;
                }

                _takenPosition++;
                construction = _constructions[index: _takenPosition];
                return true;
            }

            ///<summary>Puts the node of the construction taken last at the position of that construction, moving it there when it was already among the children and inserting it otherwise.</summary>
            internal void PlaceTakenConstructionNode(ConstructionNodeViewModel node)
            {
                Guard.ThrowIf.Argument.IsNull(node);

                // Nothing to do when the node already sits at the position; this is the common
                // case when little has changed.
                if (_takenPosition < _nodes.Count && ReferenceEquals(_nodes[index: _takenPosition], node))
                {
                    return;
                }

                //When the node was already in the subtree, the Move is much cheaper for the ObservableCollection than a removal followed by an insertion.

                if (_nodesBefore.Contains(node))
                {
                    // Earlier positions already hold their placed nodes, so the node is found at
                    // or after the taken position and moving it keeps those nodes in place.
                    _nodes.Move(oldIndex: _nodes.IndexOf(item: node), newIndex: _takenPosition);
                }
                else
                {
                    _nodes.Insert(index: _takenPosition, item: node);
                }
            }

            #endregion

            private readonly ObservableCollection<ConstructionNodeViewModel> _nodes;
            private readonly HashSet<ConstructionNodeViewModel> _nodesBefore;
            private readonly IReadOnlyList<ProposedConstruction> _constructions;

            //The position of the construction taken last, starting as if before the first one.
            private int _takenPosition = -1;
        }

        private readonly ConvertOldBuildingsAndLevelsViewModel _owner;

        private readonly ObservableCollection<ConstructionNodeViewModel> _roots = [];

        private readonly Dictionary<(ProposedConstruction Construction, ProposedConstruction? OtherInsertion), ConstructionNodeViewModel> _nodeByConstructionAndOtherInsertion = new();
    }
}
