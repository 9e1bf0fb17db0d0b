/*
 * Builds product-instance descriptions for the concurrent dependency pipeline by filling in the
 * hooks of ConcurrentDescriptionProviderBase. An instance's families come from the families
 * provider dependency. Each family's facade comes from either the attached or the plain facade
 * provider, depending on whether the transient identification service marks the family id as
 * transient. Changed instances are read from the families provider, but an instance is dropped
 * when the changes journal shows that only attached families matching no description member
 * changed it. A per-provider cache remembers which facades match a member.
 */
using System.Collections.Generic;
using System.Linq;

using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;

namespace Eldeza.Pipeline.BimBlocks
{
    public sealed class ConcurrentProductInstanceDescriptionProvider<TDescription>
        : ConcurrentDescriptionProviderBase<
            TDescription,
            InstanceDescriptionInfo,
            ProductInstanceId>, IConcurrentProductInstanceDescriptionProvider<TDescription>
        where TDescription : class, IProductInstanceDescription
    {
        private readonly IDependencyWithUpdatedState<IConcurrentFamiliesForProductInstanceProvider>
            _familiesProviderDependency;

        private readonly IDependency<IConcurrentAttachedFamilyFacadeProvider> _attachedFacadeDependency;
        private readonly IDependency<IConcurrentFamilyFacadeProvider> _facadeDependency;

        /// <summary>
        /// Cache of IsMatchingAnyMember results keyed by facade id. Entries are only added, never
        /// removed, so a result computed once is reused for the lifetime of this provider.
        /// </summary>
        private readonly Dictionary<FamilyFacadeId, bool> _isMatchingAnyMemberByFacadeId =
            new Dictionary<FamilyFacadeId, bool>();

        private readonly IConcurrentTransientFamilyIdentificationService _transientFamilyIdentificationService;
        private readonly IConcurrentFamilyFacadeSchema _familyFacadeSchema;
        private readonly ProductInstanceFamiliesChangesJournal _familiesChangesJournal;

        public ConcurrentProductInstanceDescriptionProvider(
            IDependencyWithUpdatedState<IConcurrentFamiliesForProductInstanceProvider> familiesProviderDependency,
            IDependency<IConcurrentFamilyFacadeProvider> facadeDependency,
            IDependency<IConcurrentAttachedFamilyFacadeProvider> attachedFacadeDependency,
            IDependency<IConcurrentFamilyTypeProvider> familyTypeProvider,
            IConcurrentTransientFamilyIdentificationService transientFamilyIdentificationService,
            IConcurrentFamilyFacadeSchema familyFacadeSchema,
            ProductInstanceFamiliesChangesJournal familiesChangesJournal)
            : base(familyTypeProvider, familyFacadeSchema)
        {
            Guard.ThrowIf.Argument.IsNull(familiesProviderDependency);
            Guard.ThrowIf.Argument.IsNull(transientFamilyIdentificationService);
            Guard.ThrowIf.Argument.IsNull(attachedFacadeDependency);
            Guard.ThrowIf.Argument.IsNull(facadeDependency);
            Guard.ThrowIf.Argument.IsNull(familyTypeProvider);
            Guard.ThrowIf.Argument.IsNull(familyFacadeSchema);
            Guard.ThrowIf.Argument.IsNull(familiesChangesJournal);
            _familiesProviderDependency = familiesProviderDependency;
            _facadeDependency = facadeDependency;
            _attachedFacadeDependency = attachedFacadeDependency;
            _transientFamilyIdentificationService = transientFamilyIdentificationService;
            _familyFacadeSchema = familyFacadeSchema;
            _familiesChangesJournal = familiesChangesJournal;
        }

        /// <summary>
        /// Maps a family back to the product instance that owns it, so the base can turn a changed
        /// facade into an instance to rebuild.
        /// </summary>
        protected override bool TryGetBackwardReference(IDependenciesEvaluator evaluator, FamilyId family,
            out ProductInstanceId result)
        {
            result = ProductInstanceId.Empty;
            // A family with an empty context belongs to no instance, so the result stays Empty and
            // false is returned.
            if (family.ContextId.IsEmpty())
            {
                return false;
            }

            result = family.GetBottomInstanceId();
            return true;
        }

        protected override IEnumerable<FamilyId> GetChangedFacades(IChangedInputsProvider changedInputsProvider)
        {
            Guard.ThrowIf.Argument.IsNull(changedInputsProvider);
            var changedFacades =
                changedInputsProvider.GetChangedInputs(_facadeDependency);
            var changedAttachedFacades
                = changedInputsProvider.GetChangedInputs(_attachedFacadeDependency);
            // Both sources are concatenated lazily without de-duplication, so a family reported by
            // both providers appears twice.
            return changedFacades.Concat(changedAttachedFacades);
        }

        protected override IFamilyFacadeBase TryGetFacade(IDependenciesEvaluator evaluator, FamilyId input)
        {
            Guard.ThrowIf.Argument.IsNull(evaluator);
            // Transient families are read from the attached facade provider and all others from
            // the plain facade provider. Asking the wrong provider would miss the facade.
            var facade =
                IsAttachedFamily(input)
                    ? evaluator.GetData(_attachedFacadeDependency, input)
                    : evaluator.GetData(_facadeDependency, input);
            // A facade with no value is reported to the base as null rather than as an exception.
            if (!facade.HasValue)
            {
                return null;
            }

            return facade.Value;
        }

        protected override IEnumerable<ProductInstanceId> GetChangedInputs(IChangedInputsProvider changedInputsProvider,
            IDependenciesEvaluator evaluator)
        {
            Guard.ThrowIf.Argument.IsNull(changedInputsProvider);
            var instancesWithChangedFamilies =
                changedInputsProvider.GetChangedInputs(_familiesProviderDependency);
            // Filtering is lazy: the journal is consulted only when the base enumerates the
            // result.
            return SkipChangedOnlyByNotMatchingAttachedFamilies(instancesWithChangedFamilies);
        }

        private IEnumerable<ProductInstanceId> SkipChangedOnlyByNotMatchingAttachedFamilies(
            IReadOnlyCollection<ProductInstanceId> instancesWithChangedFamilies)
        {
            foreach (var instance in instancesWithChangedFamilies)
            {
                // The lambda takes this provider as an explicit argument instead of capturing it.
                // An instance is skipped when the journal reports that all its changes came from
                // attached families that match no member, since such changes cannot alter the
                // description.
                if (_familiesChangesJournal.ChangedOnlyByAttachedFamiliesNotMatching(
                        instance,
                        (provider, facadeId) => provider.IsMatchingAnyMember(facadeId),
                        this))
                {
                    continue;
                }

                yield return instance;
            }
        }

        /// <summary>
        /// Returns true if any member's FamilyType is assignable from the facade's schema type. For
        /// example, with members typed A and B, a facade whose type derives from B gives true, and
        /// that true is cached.
        /// </summary>
        private bool IsMatchingAnyMember(FamilyFacadeId facadeId)
        {
            if (_isMatchingAnyMemberByFacadeId.TryGetValue(facadeId, out var matching))
            {
                return matching;
            }

            var facadeType = _familyFacadeSchema.GetTypeByFamilyId(facadeId);
            matching = false;
            foreach (var member in DescriptionInfo.Members)
            {
                if (member.FamilyType.IsAssignableFrom(facadeType))
                {
                    matching = true;
                    break;
                }
            }

            _isMatchingAnyMemberByFacadeId.Add(facadeId, matching);
            return matching;
        }

        protected override (FamiliesInElementDictionary, bool) GetFamilies(ProductInstanceId element,
            IDependenciesEvaluator evaluator)
        {
            Guard.ThrowIf.Argument.IsNull(evaluator);
            // Returns the families provider's tuple unchanged, for the base to use when building
            // the description.
            return evaluator.GetData(_familiesProviderDependency, element);
        }

        protected override Optional<TDescription> CreateDescription(ProductInstanceId productInstanceId,
            IReadOnlyList<object> parameters)
        {
            Guard.ThrowIf.Argument.IsNull(parameters);
            // The CreationFunc result is cast to TDescription, so the cast throws if the function
            // returns an object of another type.
            return (TDescription)DescriptionInfo.CreationFunc(productInstanceId, parameters);
        }

        private bool IsAttachedFamily(FamilyId id)
        {
            return _transientFamilyIdentificationService.IsTransientFamily(id);
        }
    }
}
