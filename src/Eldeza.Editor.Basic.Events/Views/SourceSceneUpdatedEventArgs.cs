/*
 * Event arguments naming the view whose source scene was updated.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Editor.Basic.Events.Views
{
    public sealed class SourceSceneUpdatedEventArgs : EventArgs
    {
        public SourceSceneUpdatedEventArgs(ViewId viewId)
        {
            ViewId = viewId;
        }

        public ViewId ViewId
        {
            get;
        }
    }
}
