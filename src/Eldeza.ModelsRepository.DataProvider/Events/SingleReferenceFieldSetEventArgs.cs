using System;

namespace Eldeza.ModelsRepository.DataProvider.Events
{

    /// <summary>
    ///     <para>
    ///     Возникает при установке ссылки в поле объекта.
    ///     </para>	
    /// </summary>
    public sealed class SingleReferenceFieldSetEventArgs : EventArgs
    {

        public SingleReferenceFieldSetEventArgs
        (
            RepositoryObjectId toObjectId,
            DataReferenceFieldId toFieldId,
            RepositoryObjectId newValue,
            RepositoryObjectId oldValue
        )
        {
            // Only the target object and field ids are checked for null; the new and old reference
            // values are stored as given.
            Guard.ThrowIf.Argument.IsNull(toObjectId, nameof(toObjectId));
            Guard.ThrowIf.Argument.IsNull(toFieldId, nameof(toFieldId));
            ToObjectId = toObjectId;
            ToFieldId = toFieldId;
            NewValue = newValue;
            OldValue = oldValue;
        }

        /// <summary>
        ///	<para>
        ///     Идентификатор объекта.
        ///     </para>	
        /// </summary>		
        public RepositoryObjectId ToObjectId { get; }

        /// <summary>
        ///	<para>
        ///     Идентификатор поля со ссылкой.
        ///     </para>	
        /// </summary>		
        public DataReferenceFieldId ToFieldId { get; }

        /// <summary>
        ///	<para>
        ///     Новое значение ссылки.
        ///     </para>	
        /// </summary>		
        public RepositoryObjectId NewValue { get; }

        /// <summary>
        ///	<para>
        ///     Предыдущее  значение ссылки.
        ///     </para>	
        /// </summary>		
        public RepositoryObjectId OldValue { get; }

    }

}
