/*
 * Computes a result for each input from that input's data plus the facades of the family ids the
 * data names. BuildData fetches the data, extracts its family ids with _familyIds, and records
 * them in two mirrored maps, input to families and family to inputs. It then passes whatever
 * facades it finds to _combine. InvalidateInput uses the family-to-inputs map to invalidate every
 * input that depends on a changed facade. NeedToBuild uses the input-to-families map and the woken
 * set to decide whether a cached result is stale. All three collections are shared between
 * concurrent calls and are accessed only under _syncRoot.
 */
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.Enumerators;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Pipeline.BimBlocks
{
    public sealed class ConcurrentFamilyFacadesByIdsBlock<TInput, TData, TResult> :
        IConcurrentCalculationBlock<TInput, Functional.Optional<TResult>>
    {
        // Fields.
        private readonly IDependencyWithUpdatedState<IConcurrentCalculationBlock<TInput, Functional.Optional<TData>>> _dataDependency;
        private readonly IDependencyWithUpdatedState<IConcurrentCalculationBlock<FamilyId, Functional.Optional<IFamilyFacadeBase>>> _facadeDependency;
        /// <summary>
        /// Extracts the family ids a data value refers to; duplicates are allowed because BuildData
        /// puts them into a set.
        /// </summary>
        private readonly Func<TData, IReadOnlyCollection<FamilyId>> _familyIds;
        /// <summary>
        /// Builds the result from the data and the facades found; it receives only ids whose facade
        /// exists, or the shared NoFacades when the data names no ids.
        /// </summary>
        private readonly Func<TData, IReadOnlyDictionary<FamilyId, IFamilyFacadeBase>, TResult> _combine;
        private readonly object _syncRoot = new();
        /// <summary>
        /// Each stored set is replaced, never changed in place, so NeedToBuild may enumerate a set
        /// after releasing the lock.
        /// </summary>
        private readonly Dictionary<TInput, HashSet<FamilyId>> _familyIdsByInput = new();
        /// <summary>
        /// Mirror of _familyIdsByInput; a family id is removed as soon as it has no inputs, so
        /// Count is zero exactly when no input is subscribed.
        /// </summary>
        private readonly Dictionary<FamilyId, HashSet<TInput>> _inputsByFamilyId = new();
        /// <summary>
        /// Inputs invalidated through a family that more than one input uses; NeedToBuild reports
        /// them as needing a build whatever the facade's outputUpdated flag says, and BuildData
        /// clears the mark.
        /// </summary>
        private readonly HashSet<TInput> _inputsWokenBySharedFamilyIds = new();

        // Constructors.
        public ConcurrentFamilyFacadesByIdsBlock(
            IDependencyWithUpdatedState<IConcurrentCalculationBlock<TInput, Functional.Optional<TData>>> dataDependency,
            IDependencyWithUpdatedState<IConcurrentCalculationBlock<FamilyId, Functional.Optional<IFamilyFacadeBase>>> facadeDependency,
            Func<TData, IReadOnlyCollection<FamilyId>> familyIds,
            Func<TData, IReadOnlyDictionary<FamilyId, IFamilyFacadeBase>, TResult> combine)
        {
            Prisarix.Guard.ThrowIf.Argument.IsNull(dataDependency, nameof(dataDependency));
            Prisarix.Guard.ThrowIf.Argument.IsNull(facadeDependency, nameof(facadeDependency));
            Prisarix.Guard.ThrowIf.Argument.IsNull(familyIds, nameof(familyIds));
            Prisarix.Guard.ThrowIf.Argument.IsNull(combine, nameof(combine));

            _dataDependency = dataDependency;
            _facadeDependency = facadeDependency;
            _familyIds = familyIds;
            _combine = combine;
        }

        // Methods.
        public void InvalidateInput(
            IChangedInputsProvider changedInputsProvider,
            IDependenciesEvaluator evaluator,
            IOutputInvalidator<TInput> invalidator)
        {
            Prisarix.Guard.ThrowIf.Argument.IsNull(changedInputsProvider, nameof(changedInputsProvider));
            Prisarix.Guard.ThrowIf.Argument.IsNull(invalidator, nameof(invalidator));

            // Inputs whose data changed are invalidated directly, outside the lock, since this
            // needs no subscription state.
            invalidator.InvalidateOutputs(changedInputsProvider.GetChangedInputs<TInput, Functional.Optional<TData>>(_dataDependency));

            lock (_syncRoot)
            {
                // With no subscriptions no facade change can affect an input, so the facade
                // changes are not read.
                if (_inputsByFamilyId.Count == 0)
                    return;

                foreach (var familyId in changedInputsProvider.GetChangedInputs<FamilyId, Functional.Optional<IFamilyFacadeBase>>(_facadeDependency))
                {
                    if (_inputsByFamilyId.TryGetValue(familyId, out var inputIds))
                    {
                        // Example: family F used by inputs X and Y changes, so both are
                        // invalidated and both are marked; a family used only by X invalidates X
                        // without marking it.
                        bool shouldWake = inputIds.Count > 1;
                        foreach (var inputId in inputIds)
                        {
                            invalidator.InvalidateOutput(inputId);
                            if (shouldWake)
                                _inputsWokenBySharedFamilyIds.Add(inputId);
                        }
                    }
                }
            }
        }

        public Functional.Optional<TResult> BuildData(TInput input, Functional.Optional<Functional.Optional<TResult>> currentResult, IDependenciesEvaluator evaluator)
        {
            Prisarix.Guard.ThrowIf.Argument.IsNull(input, nameof(input));
            Prisarix.Guard.ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));

            //data
            var data = evaluator.GetData<TInput, Functional.Optional<TData>>(_dataDependency, input).result;
            // Missing data drops the input's subscriptions and mark, so later facade changes no
            // longer invalidate it.
            if (!data.HasValue)
            {
                lock (_syncRoot)
                {
                    _inputsWokenBySharedFamilyIds.Remove(input);
                    Unsubscribe(input);
                }
                return Functional.Optional<TResult>.None;
            }

            //get ids
            var familyIds = _familyIds(data.Value);
            // With no family ids there is nothing to subscribe to, yet _combine still runs with
            // the shared empty facade map.
            if (familyIds.Count == 0)
            {
                lock (_syncRoot)
                {
                    _inputsWokenBySharedFamilyIds.Remove(input);
                    Unsubscribe(input);
                }
                return _combine(data.Value, FamilyFacadesByIdsBlockDefaults.NoFacades);
            }

            // Duplicates collapse here, e.g. ids [A, B, A] give {A, B}; Resubscribe may store this
            // set, so it must not be modified afterwards.
            HashSet<FamilyId> familyIdsSet = new(familyIds);
            lock (_syncRoot)
            {
                // This build answers the mark, so the mark is cleared in the same locked step that
                // updates the subscriptions.
                _inputsWokenBySharedFamilyIds.Remove(input);
                Resubscribe(input, familyIdsSet);
            }

            //facades
            var facades = new Dictionary<FamilyId, IFamilyFacadeBase>(familyIdsSet.Count);
            foreach (var familyId in familyIdsSet)
            {
                // Facades are read outside the lock; one that is None is left out, so with {A, B}
                // and no facade for B, _combine gets only A.
                var facadeData = evaluator.GetData<FamilyId, Functional.Optional<IFamilyFacadeBase>>(_facadeDependency, familyId).result;
                if (facadeData.HasValue)
                    facades.Add(familyId, facadeData.Value);
            }

            return _combine(data.Value, facades);
        }

        public void AskForPrefetch(TInput input, IPrefetcher prefetcher)
        {
            Prisarix.Guard.ThrowIf.Argument.IsNull(input, nameof(input));
            Prisarix.Guard.ThrowIf.Argument.IsNull(prefetcher, nameof(prefetcher));

            // Only the data is prefetched, since the family ids, and with them the facades, come
            // from the built data.
            prefetcher.AskForPrefetch<TInput, Functional.Optional<TData>>(_dataDependency, input);
        }

        public bool NeedToBuild(TInput input, Functional.Optional<TResult> currentResult, IDependenciesEvaluator evaluator)
        {
            Prisarix.Guard.ThrowIf.Argument.IsNull(input, nameof(input));
            Prisarix.Guard.ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));

            //there is always potential output
            if (!currentResult.HasValue)
                return true;

            // Checks run in order: no cached result, updated data, a shared-family mark, then any
            // updated facade among the recorded ids; an input with no recorded ids needs no build
            // here.
            if (evaluator.GetData<TInput, Functional.Optional<TData>>(_dataDependency, input).outputUpdated)
                return true;

            HashSet<FamilyId>? familyIds;
            lock (_syncRoot)
            {
                if (_inputsWokenBySharedFamilyIds.Contains(input))
                    return true;

                if (!_familyIdsByInput.TryGetValue(input, out familyIds))
                    return false;
            }

            foreach (var familyId in familyIds)
            {
                if (evaluator.GetData<FamilyId, Functional.Optional<IFamilyFacadeBase>>(_facadeDependency, familyId).outputUpdated)
                    return true;
            }

            return false;
        }

        // Privates.
        private void Resubscribe(TInput input, HashSet<FamilyId> familyIds)
        {
            // A first-time input subscribes to every id and an unchanged set returns early;
            // otherwise only the difference is applied, e.g. old {A, B} and new {B, C} remove the
            // input from A and add it to C, leaving B alone.
            if (!_familyIdsByInput.TryGetValue(input, out var oldFamilyIds))
            {
                _familyIdsByInput.Add(input, familyIds);
                foreach (var familyId in familyIds)
                    AddOwner(familyId, input);
                return;
            }

            if (oldFamilyIds.SetEquals(familyIds))
                return;

            _familyIdsByInput[input] = familyIds;

            foreach (var oldFamilyId in oldFamilyIds)
            {
                if (!familyIds.Contains(oldFamilyId))
                    RemoveOwner(oldFamilyId, input);
            }

            foreach (var familyId in familyIds)
            {
                if (!oldFamilyIds.Contains(familyId))
                    AddOwner(familyId, input);
            }
        }

        private void Unsubscribe(TInput input)
        {
            // An input that was never subscribed is ignored; otherwise its ownership of each
            // family it held is removed.
            if (!_familyIdsByInput.Remove(input, out var familyIds))
                return;

            foreach (var familyId in familyIds)
                RemoveOwner(familyId, input);
        }

        private void AddOwner(FamilyId familyId, TInput input)
        {
            // The family's input set is created on first use.
            if (!_inputsByFamilyId.TryGetValue(familyId, out var inputs))
            {
                inputs = new HashSet<TInput>();
                _inputsByFamilyId.Add(familyId, inputs);
            }

            inputs.Add(input);
        }

        private void RemoveOwner(FamilyId familyId, TInput input)
        {
            // The indexer throws if familyId is absent; callers pass only ids from the input's
            // recorded set, which AddOwner entered into this map.
            var inputs = _inputsByFamilyId[familyId];
            inputs.Remove(input);

            // Empty sets are removed so that the Count check in InvalidateInput stays accurate.
            if (inputs.Count == 0)
                _inputsByFamilyId.Remove(familyId);
        }
    }
}
