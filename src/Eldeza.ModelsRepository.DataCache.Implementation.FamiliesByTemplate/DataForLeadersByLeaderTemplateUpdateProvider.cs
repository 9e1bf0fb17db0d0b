/*
 * Bundles the two lookups needed when updating leaders placed by a leader template: a delegate
 * that returns a view's template-leader state and a predicate that tells valid leader template
 * ids. It is a ref struct, so it can only live on the stack and cannot be stored in class fields
 * or captured by lambdas.
 */
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate
{
    internal readonly ref struct DataForLeadersByLeaderTemplateUpdateProvider
    {
        private readonly StateOfViewWithLeadersByTemplateProvider _stateOfViewWithLeadersByTemplateProvider;
        /// <summary>
        /// Both delegates are required; a null one throws here instead of at first use.
        /// </summary>
        public DataForLeadersByLeaderTemplateUpdateProvider(StateOfViewWithLeadersByTemplateProvider stateOfViewWithLeadersByTemplateProvider,
                                                            Predicate<ModelId> isValidLeaderTemplateIdPredicate)
        {
            Guard.ThrowIf.Argument.IsNull(isValidLeaderTemplateIdPredicate);
            Guard.ThrowIf.Argument.IsNull(stateOfViewWithLeadersByTemplateProvider);

            _stateOfViewWithLeadersByTemplateProvider = stateOfViewWithLeadersByTemplateProvider;
            IsValidLeaderTemplateIdPredicate = isValidLeaderTemplateIdPredicate;
        }

        /// <summary>
        /// Forwards to the stored delegate unchanged; the null state when it returns false is only
        /// as reliable as that delegate.
        /// </summary>
        public bool TryGetStateOfViewWithLeadersByTemplate(ViewId viewId, [NotNullWhen(true)] out StateOfViewWithLeadersByTemplate? stateOfViewWithLeadersByTemplate)
        {
            return _stateOfViewWithLeadersByTemplateProvider(viewId, out stateOfViewWithLeadersByTemplate);
        }

        /// <summary>
        /// Exposed as the delegate itself, so callers invoke it directly with a model id.
        /// </summary>
        public Predicate<ModelId> IsValidLeaderTemplateIdPredicate { get; }
    }
}
