/*
 * Records the views on which an instance has a blanket object, and answers whether a given view is
 * among them.
 */
using System.Collections.Immutable;

using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache
{
    public sealed class BlanketObjectsOfInstanceData
    {
        public BlanketObjectsOfInstanceData(ImmutableArray<ViewId> viewsWithBlanketObject)
        {
            ViewsWithBlanketObject = viewsWithBlanketObject;
        }

        public ImmutableArray<ViewId> ViewsWithBlanketObject { get; }

        /// <summary>
        /// Does a linear search of the array, so the cost grows with the number of views; a view
        /// that is not listed gives false.
        /// </summary>
        public bool HasBlanketObjectOnView(ViewId viewId)
        {
            return ViewsWithBlanketObject.Contains(viewId);
        }
    }
}
