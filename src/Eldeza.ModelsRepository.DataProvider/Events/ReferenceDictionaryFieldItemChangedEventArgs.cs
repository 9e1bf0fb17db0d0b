using System;

namespace Eldeza.ModelsRepository.DataProvider.Events
{

    /// <summary>
    ///     <para>
    ///     Возникает при изменении ссылки, связанной с объектом, который является ключом в словаре ссылок.
    ///     </para>	
    /// </summary>
    public sealed class ReferenceDictionaryFieldItemChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Null means the entry for Key was removed; a value means a reference was set. The
        /// ItemWasRemoved and ItemWasSet flags are derived from this field alone.
        /// </summary>
        private readonly InstanceId? _referencedId;

        /// <summary>
        ///	<para>
        ///     Идентификатор объекта, содержащего ссылку. 
        ///     </para>	
        /// </summary>		
        public InstanceId DictionaryOwnerId { get; }

        /// <summary>
        ///	<para>
        ///     Идентификатор поля, в котором находится словарь ссылок. 
        ///     </para>	
        /// </summary>		
        public DataReferenceDictionaryFieldId FieldId { get; }

        /// <summary>
        ///	<para>
        ///     Ключ в словаре ссылок. 
        ///     </para>	
        /// </summary>		
        public object Key { get; }

        /// <summary>
        ///	<para>
        ///     Признак того, что ссылка была удалена. 
        ///     </para>	
        /// </summary>		
        public bool ItemWasRemoved => (_referencedId == null);

        /// <summary>
        ///	<para>
        ///     Признак того, что ссылка была установлена. 
        ///     </para>	
        /// </summary>		
        public bool ItemWasSet => (_referencedId != null);

        /// <summary>
        ///	<para>
        ///     Возвращает установленое значение ссылки. 
        ///     </para>	
        /// </summary>		
        public InstanceId GetNewReferencedId()
        {
            // Throws when the entry was removed, so check ItemWasSet before calling.
            if (_referencedId is null)
                throw new InvalidOperationException("Item was removed");
            return _referencedId.Value;
        }

        public ReferenceDictionaryFieldItemChangedEventArgs
        (
            InstanceId dictionaryOwnerId,
            DataReferenceDictionaryFieldId fieldId,
            object key,
            InstanceId? referencedId
        )
        {
            // The key is required even for a removal, so subscribers can always tell which entry
            // changed.
            Guard.ThrowIf.Argument.IsNull(key, nameof(key));
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
            DictionaryOwnerId = dictionaryOwnerId;
            FieldId = fieldId;
            Key = key;
            _referencedId = referencedId;
        }
    }

}
