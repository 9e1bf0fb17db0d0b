/*
 * Gives, for each product instance, the ids of its attached families restricted to facades whose
 * base type is TFacade. The facade ids are looked up once from the schema in the constructor. Each
 * build combines that fixed set with the instance's attached family ids from a dependency.
 * Invalidation passes the changed keys of that dependency straight through as changed outputs, and
 * two results count as equal when their collections are equal.
 */
using System.Collections.Generic;
using Eldeza.Bim.Descriptions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.Pipeline;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Extensions;

namespace Eldeza.Pipeline.BimBlocks
{
    public sealed class ConcurrentProductInstanceAttachedFamilyIdsProvider<TFacade>
        : IConcurrentProductInstanceAttachedFamilyIdsProvider<TFacade>
        where TFacade : IFamilyFacadeBase
    {
        /// <summary>
        /// Read only by AskForPrefetch, keyed by the instance's DataObjectId rather than by the
        /// instance id.
        /// </summary>
        private readonly IDependency<IConcurrentProductOfInstanceProvider> _productOfInstanceProvider;

        private readonly IDependency<IConcurrentAllAttachedFamiliesIdsOfProductInstanceProvider>
            _attachedFamiliesDependency;

        /// <summary>
        /// Computed once in the constructor, so the set does not change for the lifetime of the
        /// provider.
        /// </summary>
        private readonly ConstantSet<FamilyFacadeId> _facadeIds; 
        private readonly IConcurrentFamilyFacadeSchema _familyFacadeSchema;

        public ConcurrentProductInstanceAttachedFamilyIdsProvider(
            IDependency<IConcurrentProductOfInstanceProvider> productOfInstanceProvider,
            IDependency<IConcurrentAllAttachedFamiliesIdsOfProductInstanceProvider> attachedFamiliesDependency,
            IConcurrentFamilyFacadeSchema familyFacadeSchema)
        {
            Guard.ThrowIf.Argument.IsNull(familyFacadeSchema, nameof(familyFacadeSchema));
            Guard.ThrowIf.Argument.IsNull(attachedFamiliesDependency, nameof(attachedFamiliesDependency));
            Guard.ThrowIf.Argument.IsNull(productOfInstanceProvider, nameof(productOfInstanceProvider));

            _attachedFamiliesDependency = attachedFamiliesDependency;
            _familyFacadeSchema = familyFacadeSchema;
            _productOfInstanceProvider = productOfInstanceProvider;

            // Relies on _familyFacadeSchema already being assigned above.
            _facadeIds = this.GetCorrespondingFamilyIds();   
        }
        private ConstantSet<FamilyFacadeId> GetCorrespondingFamilyIds()
        {
            var facadeIdsBuilder = ConstantSet.CreateBuilder<FamilyFacadeId>(0);

            // Selects facades by their base type TFacade, via the schema, rather than by exact
            // type.
            var facadeIds = _familyFacadeSchema.GetFacadeIdsByBaseType(typeof(TFacade));

            foreach (var facadeId in facadeIds)
            {
                facadeIdsBuilder.Add(facadeId);
            }

            // The set is frozen here; nothing adds to it afterwards.
            return facadeIdsBuilder.MoveToConstant();
        }
        public void InvalidateInput(
            IChangedInputsProvider changedInputsProvider,
            IDependenciesEvaluator evaluator,
            IOutputInvalidator<ProductInstanceId> invalidator)
        {
            Guard.ThrowIf.Argument.IsNull(invalidator, nameof(invalidator));
            Guard.ThrowIf.Argument.IsNull(changedInputsProvider, nameof(changedInputsProvider));

            // Only changes in the attached-families dependency cause invalidation. It is keyed by
            // ProductInstanceId like this provider, so the same ids are invalidated as outputs.
            var changedInputs = changedInputsProvider.GetChangedInputs(_attachedFamiliesDependency);

            invalidator.InvalidateOutputs(changedInputs);
        }

        /// <summary>
        /// The families of facade <typeparamref name="TFacade"/> among those attached to the instance.
        /// </summary>
        public IReadOnlyCollection<FamilyId> BuildData(ProductInstanceId input,
            Functional.Optional<IReadOnlyCollection<FamilyId>> currentResult,
            IDependenciesEvaluator evaluator)
        {
            Guard.ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));

            // A new MultipleFamilyIds is created on each build; callers compare results through
            // IsDataEqual rather than by reference.
            return new MultipleFamilyIds(evaluator.GetData(_attachedFamiliesDependency, input), _facadeIds);
        }

        public void AskForPrefetch(ProductInstanceId input, IPrefetcher evaluator)
        {
            Guard.ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));

            // Warms the product lookup by DataObjectId together with the attached families that
            // BuildData reads.
            evaluator.AskForPrefetch(_productOfInstanceProvider, input.DataObjectId);
            evaluator.AskForPrefetch(_attachedFamiliesDependency, input);
        }


        public bool IsDataEqual(IReadOnlyCollection<FamilyId> left, IReadOnlyCollection<FamilyId> right)
        {
            Guard.ThrowIf.Argument.IsNull(right, nameof(right));
            Guard.ThrowIf.Argument.IsNull(left, nameof(left));

            // Compares contents rather than references, so an unchanged rebuilt result counts as
            // equal.
            return left.EqualsCollection(right);
        }
    }
}
