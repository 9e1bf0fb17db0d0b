/*
 * Event data naming the view whose selection in the tree was requested.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache
{
    public sealed class ViewSelectionInTreeRequestedEventArgs : EventArgs
    {
        public ViewSelectionInTreeRequestedEventArgs(ViewId viewId)
        {
            ViewId = viewId;
        }

        public ViewId ViewId { get; }
    }
}
