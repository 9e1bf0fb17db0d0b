/*
 * Event arguments carrying the descriptor of the DWG document for a view that is to be opened.
 */
using System;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.Editor.Basic.Events.Views
{
    public sealed class OpenDwgViewEventArgs : EventArgs
    {
        public OpenDwgViewEventArgs(ViewDwgDocumentDescriptor viewDwgDocumentDescriptor)
        {
            // Rejects a default, uninitialized descriptor struct.
            Guard.ThrowIf.Argument.IsStructNotInitialized(viewDwgDocumentDescriptor.IsValid, nameof(viewDwgDocumentDescriptor));

            ViewDwgDocumentDescriptor = viewDwgDocumentDescriptor;
        }

        public ViewDwgDocumentDescriptor ViewDwgDocumentDescriptor
        {
            get;
        }
    }
}
