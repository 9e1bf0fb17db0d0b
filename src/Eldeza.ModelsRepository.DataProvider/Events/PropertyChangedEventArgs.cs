using System;

namespace Eldeza.ModelsRepository.DataProvider.Events
{

    /// <summary>
    ///     <para>
    ///     Возникает при изменении значения свойства.
    ///     </para>	
    /// </summary>
    public sealed class PropertyChangedEventArgs : EventArgs
    {

        /// <summary>
        /// Both the old and new values must be non-null, so this event cannot report a value being
        /// set from or cleared to nothing.
        /// </summary>
        public PropertyChangedEventArgs
        (
            InstanceId id,
            DataValueFieldId fieldId,
            object oldValue,
            object newValue
        )
        {
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
            Guard.ThrowIf.Argument.IsNull(oldValue, nameof(oldValue));
            Guard.ThrowIf.Argument.IsNull(newValue, nameof(newValue));
            Id = id;
            FieldId = fieldId;
            OldValue = oldValue;
            NewValue = newValue;
        }

        /// <summary>
        ///	<para>
        ///     Идентификатор объекта, которому принадлежит изменяемое свойство.
        ///     </para>	
        /// </summary>		
        public InstanceId Id { get; }

        /// <summary>
        ///	<para>
        ///     Идентификатор поля со значением.
        ///     </para>	
        /// </summary>		
        public DataValueFieldId FieldId { get; }

        /// <summary>
        ///	<para>
        ///     Предыдущее значение свойства.
        ///     </para>	
        /// </summary>		
        public object OldValue { get; }

        /// <summary>
        ///	<para>
        ///     Текущее значение свойства.
        ///     </para>	
        /// </summary>		
        public object NewValue { get; }

    }

}
