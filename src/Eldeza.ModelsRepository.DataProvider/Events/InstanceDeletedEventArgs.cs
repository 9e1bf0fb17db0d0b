using System;

namespace Eldeza.ModelsRepository.DataProvider.Events
{

    /// <summary>
    ///     <para>
    ///     Возникает при удалении объекта репозитория.
    ///     </para>	
    /// </summary>
    public sealed class InstanceDeletedEventArgs : EventArgs
    {

        public InstanceDeletedEventArgs
        (
            RepositoryObjectId deletedId
        )
        {
            Guard.ThrowIf.Argument.IsNull(deletedId, nameof(deletedId));
	        DeletedId = deletedId;
        }

        /// <summary>
        ///	<para>
        ///     Идентификатор удаленного объекта.
        ///     </para>	
        /// </summary>		
        public RepositoryObjectId DeletedId { get; }

    }

}
