/*
 * Tests whether a product instance lies inside a given product model.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks
{
    internal static class ProductInstanceIdExtensions
    {
        /// <summary>
        /// True when the instance's own data object belongs to the target model or any object on
        /// its context's root path does; the order in which Backward walks the path only changes
        /// how early the scan stops.
        /// </summary>
        internal static bool IsInnerOf(this ProductInstanceId id, ModelId targetProduct)
        {
            return id.DataObjectId.ModelId.Equals(targetProduct) || id.ContextId.Contains(targetProduct);
        }

        private static bool Contains(this InstanceContextId instanceContextId, ModelId targetProduct)
        {
            foreach (RepositoryObjectId element in instanceContextId.RootPathId.Backward())
            {
                if (element.ModelId.Equals(targetProduct))
                    return true;
            }

            return false;
        }
    }
}
