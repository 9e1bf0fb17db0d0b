using System;

namespace Eldeza.ModelsRepository.DataProvider.Events
{

    /// <summary>
    ///     <para>
    ///     Возникает при установке корневого объекта модели.
    ///     </para>	
    /// </summary>
    public sealed class RootModelObjectIdSetEventArgs : EventArgs
    {

        public RootModelObjectIdSetEventArgs
        (
            ModelId modelId,
            RepositoryObjectId oldRootId,
            RepositoryObjectId newRootId
        )
        {
            // Both the old and new root ids are required, so this event is not raised for a model
            // that had no root before.
            Guard.ThrowIf.Argument.IsNull(newRootId, nameof(newRootId));
            Guard.ThrowIf.Argument.IsNull(oldRootId, nameof(oldRootId));
	        this.ModelId = modelId;
	        OldRootId = oldRootId;
	        NewRootId = newRootId;
        }

        /// <summary>
        ///	<para>
        ///     Идентификатор модели.
        ///     </para>	
        /// </summary>		
        public ModelId ModelId { get; }

        /// <summary>
        ///	<para>
        ///     Предыдущий корневой объект. 
        ///     </para>	
        /// </summary>		
        public RepositoryObjectId OldRootId { get; }

        /// <summary>
        ///	<para>
        ///     Текущий корневой объект. 
        ///     </para>	
        /// </summary>		
        public RepositoryObjectId NewRootId { get; }

    }

}
