using System;

namespace Eldeza.ModelsRepository.DataProvider.Events
{

    /// <summary>
    ///     <para>
    ///     Возникает при добавлении созданного объекта репозитория.
    ///     </para>	
    /// </summary>
    public sealed class InstanceCreatedEventArgs : EventArgs
    {

		public InstanceCreatedEventArgs
        (
            RepositoryObjectId newInstanceId
        )
        {
            Guard.ThrowIf.Argument.IsNull(newInstanceId, nameof(newInstanceId));
	        NewInstanceId = newInstanceId;
        }

        /// <summary>
        ///	<para>
        ///     Идентификатор созданного объекта.
        ///     </para>	
        /// </summary>		
        public RepositoryObjectId NewInstanceId { get; }

    }

}
