using System;

namespace Eldeza.ModelsRepository.DataProvider.Events
{

    /// <summary>
    ///     <para>
    ///     Возникает при  изменении значения любого свойства объекта или представления.
    ///     </para>	
    /// </summary>
    public sealed class InstancePropertyValueChangedEventArgs : InstancePropertyChangedEventArgs
    {

        /// <summary>
        /// Null here means "not defined". The getters throw in that case, so check WasDefined or
        /// Defined before calling them.
        /// </summary>
        private readonly object? _oldValue;
        private readonly object? _newValue;

        public InstancePropertyValueChangedEventArgs
        (
            InstanceFieldId fieldId,
            object? oldValue,
            object? newValue
        ):base(fieldId)
        {
            _oldValue = oldValue;
            _newValue = newValue;
        }

        /// <summary>
        ///	<para>
        ///     Определено ли предыдущее значение.
        ///     </para>	
        /// </summary>		
        public bool WasDefined => _oldValue is not null;

        /// <summary>
        ///	<para>
        ///     Определено ли текущее значение.
        ///     </para>	
        /// </summary>		
        public bool Defined => _newValue != null;

        /// <summary>
        ///	<para>
        ///     Предыдущее значение.
        ///     </para>	
        /// </summary>		
        public object GetOldValue()
            => _oldValue ?? throw new InvalidOperationException("Old value was not defined");

        /// <summary>
        ///	<para>
        ///     Текущее значение.
        ///     </para>	
        /// </summary>		
        public object GetNewValue()
            => _newValue ?? throw new InvalidOperationException("New value is not defined");
    }

}
