/*
 * Event arguments that wrap a single TransformedObjects value. The constructor throws on null, so
 * the property is never null after construction.
 */
using Guard;
using System;
using Eldeza.ModelsRepository.BasicData.AssociativityObjects;

namespace Eldeza.Editor.Basic.Events.Moving
{
    public sealed class AssociativeMoveSpaceObjectEventArgs : EventArgs
    {
        public AssociativeMoveSpaceObjectEventArgs(TransformedObjects transformedObjects)
        {
            Guard.ThrowIf.Argument.IsNull(transformedObjects);

            this.TransformedObjects = transformedObjects;
        }

        /// <summary>
        /// Объект данных модели
        /// </summary>
        public TransformedObjects TransformedObjects { get; }
    }
}
