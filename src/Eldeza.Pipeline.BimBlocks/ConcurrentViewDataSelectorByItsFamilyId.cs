/*
 * Looks up the view a family belongs to, then returns that view's data, or None when the family is
 * in no view. Invalidation covers both ways the answer can change: the family's view changing, and
 * a view's data changing. A change in a view's data is fanned out to every family that view lists.
 * Prefetch covers only the family-to-view lookup.
 */
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives for a family the data of the view the family belongs to, or none for a family in no view.
/// </summary>
public sealed class ConcurrentViewDataSelectorByItsFamilyId<TData> :
    IConcurrentCalculationBlock<RepositoryObjectId, Optional<TData>>
{
    /// <summary>
    /// Gives the data for each view id, so its changed inputs are view ids, not family ids.
    /// </summary>
    private readonly IDependency<IConcurrentCalculationBlock<RepositoryObjectId, TData>> _viewDataDependency;
    private readonly IDependency<IConcurrentViewOfFamilyProvider> _viewOfFamilyDependency;
    /// <summary>
    /// Used only during invalidation, to expand a changed view into its families.
    /// </summary>
    private readonly IDependency<IConcurrentViewFamilyIdsProvider> _viewFamilyIdsDependency;

    public ConcurrentViewDataSelectorByItsFamilyId(
        IDependency<IConcurrentCalculationBlock<RepositoryObjectId, TData>> viewDataDependency,
        IDependency<IConcurrentViewOfFamilyProvider> viewOfFamilyDependency,
        IDependency<IConcurrentViewFamilyIdsProvider> viewFamilyIdsDependency)
    {
        Guard.ThrowIf.Argument.IsNull(viewDataDependency, nameof(viewDataDependency));
        Guard.ThrowIf.Argument.IsNull(viewOfFamilyDependency, nameof(viewOfFamilyDependency));
        Guard.ThrowIf.Argument.IsNull(viewFamilyIdsDependency, nameof(viewFamilyIdsDependency));

        _viewDataDependency = viewDataDependency;
        _viewOfFamilyDependency = viewOfFamilyDependency;
        _viewFamilyIdsDependency = viewFamilyIdsDependency;
    }

    public void InvalidateInput(
        IChangedInputsProvider changedInputsProvider,
        IDependenciesEvaluator evaluator,
        IOutputInvalidator<RepositoryObjectId> invalidator)
    {
        Guard.ThrowIf.Argument.IsNull(invalidator, nameof(invalidator));
        Guard.ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));
        Guard.ThrowIf.Argument.IsNull(changedInputsProvider, nameof(changedInputsProvider));

        // A family moved to another view or out of every view.
        invalidator.InvalidateOutputs(changedInputsProvider.GetChangedInputs(_viewOfFamilyDependency));

        // A view's data changed: every family of the view gives it.
        foreach (RepositoryObjectId changedView in changedInputsProvider.GetChangedInputs(_viewDataDependency))
        {
            foreach (FamilyId family in evaluator.GetData(_viewFamilyIdsDependency, changedView))
            {
                // Outputs are keyed by RepositoryObjectId, so the family's data object id is the
                // key to invalidate.
                invalidator.InvalidateOutput(family.DataObjectId);
            }
        }
    }

    public Optional<TData> BuildData(
        RepositoryObjectId input,
        Optional<Optional<TData>> currentResult,
        IDependenciesEvaluator evaluator)
    {
        Guard.ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));

        // Map calls the view-data block only when the family has a view. For a family in no view,
        // the None passes through and no view data is read. currentResult is ignored.
        return evaluator.GetData(_viewOfFamilyDependency, input)
            .Map(view => evaluator.GetData(_viewDataDependency, view));
    }

    public void AskForPrefetch(RepositoryObjectId input, IPrefetcher evaluator)
    {
        Guard.ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));

        // The view is known only once the family's lookup is done.
        evaluator.AskForPrefetch(_viewOfFamilyDependency, input);
    }
}
