using System;

namespace Eldeza.ModelsRepository.DataProvider.Events
{

    /// <summary>
    ///     <para>
    ///     Возникает при изменении набора ссылок в объекте.
    ///     </para>	
    /// </summary>
    public class ReferenceCollectionFieldItemChangedEventArgs : EventArgs
    {

        /// <summary>
        /// Only the field id is checked for null; the object ids are stored as given.
        /// </summary>
        protected ReferenceCollectionFieldItemChangedEventArgs
        (
            InstanceId toObjectId,
            DataReferenceCollectionFieldId toFieldId,
            InstanceId referencedObjectId
        )
        {
            Guard.ThrowIf.Argument.IsNull(toFieldId, nameof(toFieldId));
            ToObjectId = toObjectId;
            ToFieldId = toFieldId;
            ReferencedObjectId = referencedObjectId;
        }

        /// <summary>
        ///	<para>
        ///     Идентификатор объекта, содержащего набор ссылок.
        ///     </para>	
        /// </summary>		
        public InstanceId ToObjectId { get; }

        /// <summary>
        ///	<para>
        ///     Идентификатор поля, содержащего набор ссылок.
        ///     </para>	
        /// </summary>		
        public DataReferenceCollectionFieldId ToFieldId { get; }

        /// <summary>
        ///	<para>
        ///     Идентификатор объекта, на который была установлена ссылка. 
        ///     </para>	
        /// </summary>		
        public InstanceId ReferencedObjectId { get; }

    }

}
