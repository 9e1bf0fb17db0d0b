/*
 * Maps a family's data object id to the facade id of that family's description, reading the family
 * from the repository on each build. Invalidation scans repository events for item changes in a
 * product's Families reference collection and invalidates the referenced object's data id, so that
 * id's facade id is rebuilt; other events are ignored.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Pipeline.BimBlocks
{
    //produces the facade id of the family with the given data id
    public sealed class ConcurrentFamilyIdProvider :
        IConcurrentFamilyIdProvider
    {
        // Fields.
        private readonly IDependency<IConcurrentRepoLastEventsProvider> _repoLastEventsDependency;
        private readonly Eldeza.ModelsRepository.IConcurrentRepository _repository;

        // Constructor.
        public ConcurrentFamilyIdProvider(
            IDependency<IConcurrentRepoLastEventsProvider> repoLastEventsDependency,
            Eldeza.ModelsRepository.IConcurrentRepository repository)
        {
            Prisarix.Guard.ThrowIf.Argument.IsNull(repoLastEventsDependency, nameof(repoLastEventsDependency));
            Prisarix.Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));

            _repoLastEventsDependency = repoLastEventsDependency;
            _repository = repository;
        }

        // Public methods.
        public void InvalidateInput(
            IChangedInputsProvider changedInputsProvider,
            IDependenciesEvaluator evaluator,
            IOutputInvalidator<RepositoryObjectId> invalidator)
        {
            Prisarix.Guard.ThrowIf.Argument.IsNull(changedInputsProvider, nameof(changedInputsProvider));
            Prisarix.Guard.ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));
            Prisarix.Guard.ThrowIf.Argument.IsNull(invalidator, nameof(invalidator));

            // Each changed input of the events dependency carries a list of repository events, and
            // every event in it is scanned.
            foreach (var input in changedInputsProvider.GetChangedInputs<Functional.None, IReadOnlyList<RepositoryEvent>>(_repoLastEventsDependency))
            {
                foreach (var ev in evaluator.GetData<Functional.None, IReadOnlyList<RepositoryEvent>>(_repoLastEventsDependency, input).ToReadOnly())
                {
                    // Only item changes in a product's Families collection count; any other event
                    // leaves outputs as they are.
                    if (ev.EventArgs is ReferenceCollectionFieldItemChangedEventArgs collectionItemEvent &&
                        collectionItemEvent.ToFieldId == ProductDataFieldIds.Families)
                    {
                        //gets the referenced family data id
                        var dataInstanceId = collectionItemEvent.ReferencedObjectId.DataObjectId;

                        // The output key is the data object id alone, matching the
                        // RepositoryObjectId inputs BuildData receives.
                        invalidator.InvalidateOutput(dataInstanceId);
                    }
                }
            }
        }

        public FamilyFacadeId BuildData(RepositoryObjectId input, Functional.Optional<FamilyFacadeId> currentResult, IDependenciesEvaluator evaluator)
        {
            Prisarix.Guard.ThrowIf.Argument.IsNull(input, nameof(input));

            using var readConnection = _repository.ReadConnection();
            // The FamilyId key is built from the data id; a family the repository does not hold
            // yields null rather than a facade id.
            if (!readConnection.TryGetFamily(new(input), out var family))
                return null!;

            return family.FamilyDescription.FacadeId;
        }

        /// <summary>
        /// Nothing is prefetched; BuildData reads the repository directly.
        /// </summary>
        public void AskForPrefetch(RepositoryObjectId input, IPrefetcher evaluator)
        {
            //do nothing
        }
    }
}
