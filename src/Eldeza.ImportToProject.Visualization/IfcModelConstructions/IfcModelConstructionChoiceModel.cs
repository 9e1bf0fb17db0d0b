/*
 * Builds the dialog's list of target options from an analysis and tracks which option is selected.
 * The constructor requires a minimal root, adds one place per candidate and insertion target,
 * appends the creation and no-constructions options, and preselects the first completely aligned
 * place. Choose accepts only an option from that list and raises Changed when the selection really
 * changes. GetChoice turns the selected option into an IfcModelConstructionChoice and may only be
 * called while CanAccept is true.
 */
using Eldeza.Functional;
using Eldeza.Import.Commands.IfcModelConstructions;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.Constant.List;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.ImportToProject.Visualization.IfcModelConstructions;

/// <summary>
/// The mutable selected target of the construction dialog.
/// </summary>
internal sealed class IfcModelConstructionChoiceModel
{
    /// <summary>
    /// Kept in display order: places sorted by insertion-target order, then creation from the file,
    /// then import without constructions last.
    /// </summary>
    private readonly ConstantList<IfcModelConstructionChoiceOption> _options;

    public IfcModelConstructionChoiceModel(
        IfcModelConstructionAnalysis analysis,
        IfcModelConstructionChoiceMode mode)
    {
        Guard.ThrowIf.Argument.IsNull(analysis);
        // Throws when the file's constructions have no minimal root, because the creation option
        // is built from that node.
        Guard.ThrowIf.Precondition.Failed(analysis.TryGetMinimalRoot(out IfcModelImportedConstructionTree.Node minimalRoot), "The constructions of the file must have a minimal root");

        Mode = mode;
        MinimalRoot = minimalRoot;
        ExistingRoot = analysis.ExistingRoot;
        CreationOption = IfcModelConstructionChoiceOption.CreatedFromFile(MinimalRoot);
        _options = CollectOptions(analysis, CreationOption);
        // Must run after _options is filled, since the default selection is picked from that list.
        ChosenOption = ChooseFirstCompletelyAlignedPlaceOrWithoutConstructions(_options);
    }

    public IfcModelConstructionChoiceMode Mode { get; }

    public IfcModelImportedConstructionTree.Node MinimalRoot { get; }

    public Optional<IfcModelConstructionCandidate> ExistingRoot { get; }

    public IfcModelConstructionChoiceOption CreationOption { get; }

    public ReadOnlyList<IfcModelConstructionChoiceOption> Options => _options;

    public IfcModelConstructionChoiceOption ChosenOption { get; private set; }

    public bool CanAccept => ChosenOption.IsAcceptable;

    public event EventHandler? Changed;

    public void Choose(IfcModelConstructionChoiceOption option)
    {
        Guard.ThrowIf.Argument.IsNull(option);
        // Membership is tested by reference, so an option built outside this model is rejected
        // even if it looks equal.
        Guard.ThrowIf.Precondition.Failed(Contains(_options, option), "The option must be one of the options of the choice");

        // Choosing the option that is already selected raises no Changed event.
        if (ReferenceEquals(ChosenOption, option))
        {
            return;
        }

        ChosenOption = option;
        Changed?.Invoke(this, EventArgs.Empty);
    }

    public IfcModelConstructionChoice GetChoice()
    {
        IfcModelConstructionChoiceOption option = ChosenOption;
        // Only a place that is not completely aligned fails here; creation and
        // without-constructions options are always acceptable.
        Guard.ThrowIf.Precondition.Failed(option.IsAcceptable, "The choice must be acceptable");

        if (option.TryGetPlace(out IfcModelConstructionChoicePlace? place))
        {
            // An acceptable place is completely aligned, which is exactly the case in which
            // TryGetChoice succeeds.
            Guard.ThrowIf.Invariant.Failed(place.TryGetChoice(out IfcModelConstructionChoice? existingChoice), "An acceptable place must be completely aligned");
            return existingChoice;
        }

        if (option.TryGetCreationRoot(out IfcModelImportedConstructionTree.Node _))
        {
            return IfcModelConstructionChoice.CreatedFromFile();
        }

        Guard.ThrowIf.Invariant.Failed(option.IsWithoutConstructions, "The option must be a place, the creation from the file or the import without constructions");
        return IfcModelConstructionChoice.WithoutConstructions();
    }

    private static ConstantList<IfcModelConstructionChoiceOption> CollectOptions(
        IfcModelConstructionAnalysis analysis,
        IfcModelConstructionChoiceOption creationOption)
    {
        List<IfcModelConstructionChoicePlace> places = new List<IfcModelConstructionChoicePlace>();
        Optional<IfcModelConstructionCandidate> existingRoot = analysis.ExistingRoot;
        if (existingRoot.HasValue)
        {
            AddPlaces(places, existingRoot.Value);
        }

        foreach (IfcModelConstructionCandidate candidate in analysis.RootCandidates)
        {
            // The existing root's places were added first, so a candidate with the same
            // construction product is skipped to avoid listing that product twice.
            if (!existingRoot.HasValue || existingRoot.Value.ConstructionProduct != candidate.ConstructionProduct)
            {
                AddPlaces(places, candidate);
            }
        }

        List<IfcModelConstructionChoiceOption> options = new List<IfcModelConstructionChoiceOption>(places.Count + 2);
        // OrderBy is stable, so places with equal keys keep the order in which they were added,
        // with the existing root first. Places without a target get int.MaxValue and go last. For
        // example, targets with orders 3 and 1 plus one place without a target come out as 1, 3,
        // then the untargeted place.
        foreach (IfcModelConstructionChoicePlace place in places.OrderBy(GetOrderInDestination))
        {
            options.Add(IfcModelConstructionChoiceOption.OnPlace(place));
        }

        options.Add(creationOption);
        // This is one shared static instance, so the same reference sits in every model's list;
        // that lets the default selection return it and still pass the reference check in Choose.
        options.Add(IfcModelConstructionChoiceOption.WithoutConstructions);
        return options.ToConstantList();
    }

    private static void AddPlaces(List<IfcModelConstructionChoicePlace> places, IfcModelConstructionCandidate candidate)
    {
        // A candidate without insertion targets still gets a single place, with no target.
        if (candidate.InsertionTargets.Count == 0)
        {
            places.Add(new IfcModelConstructionChoicePlace(candidate, Optional<IfcModelConstructionInsertionTarget>.None));
            return;
        }

        foreach (IfcModelConstructionInsertionTarget insertionTarget in candidate.InsertionTargets)
        {
            places.Add(new IfcModelConstructionChoicePlace(candidate, insertionTarget));
        }
    }

    private static int GetOrderInDestination(IfcModelConstructionChoicePlace place)
    {
        return place.InsertionTarget.HasValue ? place.InsertionTarget.Value.DepthFirstOrderInDestination : int.MaxValue;
    }

    private static IfcModelConstructionChoiceOption ChooseFirstCompletelyAlignedPlaceOrWithoutConstructions(
        ConstantList<IfcModelConstructionChoiceOption> options)
    {
        foreach (IfcModelConstructionChoiceOption option in options)
        {
            if (option.TryGetPlace(out IfcModelConstructionChoicePlace? place) && place.IsCompletelyAligned)
            {
                return option;
            }
        }

        // Used when no place is completely aligned, for example when no candidate has an
        // alignment.
        return IfcModelConstructionChoiceOption.WithoutConstructions;
    }

    private static bool Contains(ConstantList<IfcModelConstructionChoiceOption> options, IfcModelConstructionChoiceOption option)
    {
        foreach (IfcModelConstructionChoiceOption candidate in options)
        {
            if (ReferenceEquals(candidate, option))
            {
                return true;
            }
        }

        return false;
    }
}
