using System;
using Eldeza.CadTraceRouting.Common.JointElementSelectionProfile;
using Eldeza.TraceRouting.Controls;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadManualTraceRouting.Commands
{
    /// <summary>
    /// Gets product(s) with the highest priority from the given list of products via the given <see cref="JointElementProductsByProfileRulePriorityComparer"/>.
    /// </summary>
    internal static class TopPriorityJointElementProductsSelector
    {
        /// <summary>
        /// Selects the joint element products with the highest priority from the given products list. 
        /// </summary>
        /// <param name="jointElementProducts">A list of joint element products.</param>
        /// <param name="productsByPriorityComparer">A comparer for joint element products depending on the priority for selection</param>
        /// <exception cref="ArgumentException">
        /// Throws an exception when <paramref name="jointElementProducts"/> is not initialized.
        /// </exception>
        /// <returns>A list of selected products.</returns>
        public static ConstantList<TraceRoutingNamedProduct> Select(ConstantList<TraceRoutingNamedProduct> jointElementProducts, JointElementProductsByProfileRulePriorityComparer productsByPriorityComparer)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(jointElementProducts.IsValid, nameof(jointElementProducts));
            Guard.ThrowIf.Argument.IsNull(productsByPriorityComparer, nameof(productsByPriorityComparer));

            if (jointElementProducts.Count == 0)
            {
                return ConstantList<TraceRoutingNamedProduct>.Empty;
            }

            // Collects every product that ties with the current top priority, keeping input order.
            var result = ConstantList.CreateBuilder<TraceRoutingNamedProduct>(0);
            // The first product is the initial top candidate, so a single-item list returns
            // itself.
            TraceRoutingNamedProduct topPriorityProduct = jointElementProducts[0];
            result.Add(topPriorityProduct);
            
            for (int index = 1; index < jointElementProducts.Count; index++)
            {
                TraceRoutingNamedProduct candidateProduct = jointElementProducts[index];
                // Positive means the candidate outranks the current top product, negative means it
                // ranks lower, zero means a tie.
                int priorityComparisonDelta = productsByPriorityComparer.Compare(candidateProduct.ProductId, topPriorityProduct.ProductId);
                if (priorityComparisonDelta < 0)
                {
                    // Current product has lower priority -> skip it
                    continue;
                }

                // A strictly higher priority drops all earlier ties and starts a new list.
                // Example: priorities 2, 3, 3, 1 give the two products of priority 3.
                if (priorityComparisonDelta > 0)
                {
                    topPriorityProduct = candidateProduct;
                    result = ConstantList.CreateBuilder<TraceRoutingNamedProduct>(0);
                }

                // Reached for both a new top product and an equal-priority tie, so ties
                // accumulate.
                result.Add(candidateProduct);
            }

            return result.MoveToConstant();
        }
    }
}
