using System;

namespace Eldeza.ModelsRepository.DataProvider.Events
{

    /// <summary>
    ///     <para>
    ///     Возникает при  изменении любого свойства объекта или представления.
    ///     </para>	
    /// </summary>
    public class InstancePropertyChangedEventArgs : EventArgs
    {

        /// <summary>
        /// The field id is stored without a null check, unlike most other event args here.
        /// </summary>
        public InstancePropertyChangedEventArgs
        (
            InstanceFieldId fieldId
        )
        {
            FieldId = fieldId;
        }

        /// <summary>
        ///	<para>
        ///     Идентификатор поля.
        ///     </para>	
        /// </summary>		
        public InstanceFieldId FieldId { get; }

	}

}
