/*
 * Turns the place options of a choice model into the node tree shown in the dialog. BuildRoots
 * splits options that have a place into those with an insertion target and those without.
 * GroupByDestination nests the targeted ones under branches for each owner from the root down to
 * the target construction, sharing branches by construction id. Places without a target follow as
 * flat roots. CreateNode collapses a branch with one place and no children into that place. Every
 * created place is recorded in both Places and Nodes, and every branch in Nodes, so a caller can
 * subscribe to all nodes.
 */
using System.Collections.Generic;

using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Import.Commands.IfcModelConstructions;
using Eldeza.ImportToProject.Visualization.Resources;

namespace Eldeza.ImportToProject.Visualization.IfcModelConstructions;

internal sealed class IfcModelConstructionChoiceTree
{
    private readonly IfcModelConstructionChoiceModel _model;
    private readonly List<IfcModelConstructionChoicePlaceViewModel> _places = [];
    private readonly List<IfcModelConstructionChoiceNodeViewModel> _nodes = [];

    private IfcModelConstructionChoiceTree(IfcModelConstructionChoiceModel model)
    {
        _model = model;
        // Roots are built in the constructor, so Nodes and Places are already complete when Build
        // returns.
        Roots = BuildRoots();
    }

    public IReadOnlyList<IfcModelConstructionChoiceNodeViewModel> Roots { get; }

    public IReadOnlyList<IfcModelConstructionChoiceNodeViewModel> Nodes => _nodes;

    public IReadOnlyList<IfcModelConstructionChoicePlaceViewModel> Places => _places;

    public static IfcModelConstructionChoiceTree Build(IfcModelConstructionChoiceModel model)
    {
        Guard.ThrowIf.Argument.IsNull(model);

        return new IfcModelConstructionChoiceTree(model);
    }

    private static bool IsSinglePlaceBranch(Branch branch)
    {
        return branch.Places.Count == 1 && branch.Children.Count == 0;
    }

    private static List<Branch> GroupByDestination(
        List<(IfcModelConstructionChoiceOption Option, IfcModelConstructionInsertionTarget Target)> placesInDestination)
    {
        var roots = new List<Branch>();
        // Branches are keyed by construction id across all levels. A construction that is an owner
        // for one target and the target of another therefore maps to one branch, placed in the
        // sibling list where it was first seen.
        var branchesById = new Dictionary<ProductInstanceId, Branch>();

        foreach (var (option, target) in placesInDestination)
        {
            var siblings = roots;

            foreach (var owner in target.OwnersFromRoot)
                siblings = GetOrAddBranch(branchesById, siblings, owner.ConstructionId, owner.Name).Children;

            // The target itself is the deepest branch, named after its construction path, and it
            // collects the option.
            GetOrAddBranch(branchesById, siblings, target.ConstructionId, target.Construction.Path.Name).Places.Add(option);
        }

        return roots;
    }

    private static Branch GetOrAddBranch(Dictionary<ProductInstanceId, Branch> branchesById, List<Branch> siblings,
        ProductInstanceId constructionId, string name)
    {
        if (!branchesById.TryGetValue(constructionId, out var branch))
        {
            branch = new Branch(name);
            branchesById.Add(constructionId, branch);
            siblings.Add(branch);
        }

        return branch;
    }

    private List<IfcModelConstructionChoiceNodeViewModel> BuildRoots()
    {
        var placesInDestination = new List<(IfcModelConstructionChoiceOption Option, IfcModelConstructionInsertionTarget Target)>();
        var independentPlaces = new List<(IfcModelConstructionChoiceOption Option, string Title)>();

        foreach (var option in _model.Options)
        {
            // Options that are not places are left out of the tree.
            if (!option.TryGetPlace(out var place))
                continue;

            var insertionTarget = place.InsertionTarget;

            if (insertionTarget.HasValue)
                placesInDestination.Add((option, insertionTarget.Value));
            else
                independentPlaces.Add((option, place.Title));
        }

        var roots = new List<IfcModelConstructionChoiceNodeViewModel>();

        foreach (var branch in GroupByDestination(placesInDestination))
            roots.Add(CreateNode(branch));

        foreach (var (option, title) in independentPlaces)
            roots.Add(CreatePlace(option, title));

        return roots;
    }

    private IfcModelConstructionChoiceNodeViewModel CreateNode(Branch branch)
    {
        // Example: a target with one option and no nested targets is shown as a single place
        // carrying the branch name, not as a branch with one child.
        if (IsSinglePlaceBranch(branch))
            return CreatePlace(branch.Places[0], branch.Name);

        var children = new List<IfcModelConstructionChoiceNodeViewModel>();

        // A branch's own places come before its child branches, and each place reuses the branch
        // name as its title.
        foreach (var option in branch.Places)
            children.Add(CreatePlace(option, branch.Name));

        foreach (var child in branch.Children)
            children.Add(CreateNode(child));

        var node = new IfcModelConstructionChoiceBranchViewModel(branch.Name, children);
        _nodes.Add(node);
        return node;
    }

    private IfcModelConstructionChoicePlaceViewModel CreatePlace(IfcModelConstructionChoiceOption option, string name)
    {
        var place = new IfcModelConstructionChoicePlaceViewModel(_model, option, name, DescribeRemark(option));
        _places.Add(place);
        _nodes.Add(place);
        return place;
    }

    private string DescribeRemark(IfcModelConstructionChoiceOption option)
    {
        // Only in update mode does a place without an insertion target get a remark. Every other
        // option gets an empty string.
        if (_model.Mode == IfcModelConstructionChoiceMode.Update && option.TryGetPlace(out var place) && !place.InsertionTarget.HasValue)
            return Strings.IfcModelConstructionRemarkWithoutInsertion;

        return string.Empty;
    }

    private sealed class Branch
    {
        public Branch(string name)
        {
            Guard.ThrowIf.Argument.IsNull(name);

            Name = name;
        }

        public string Name { get; }

        public List<IfcModelConstructionChoiceOption> Places { get; } = [];

        public List<Branch> Children { get; } = [];
    }
}
