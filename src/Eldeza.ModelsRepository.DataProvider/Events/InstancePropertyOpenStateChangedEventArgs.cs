namespace Eldeza.ModelsRepository.DataProvider.Events
{
    /// <summary>
    ///     <para>
    ///     Возникает при  изменении состояния объекта или представления "Открыт для внесения изменений".
    ///     </para>	
    /// </summary>
    public sealed class InstancePropertyOpenStateChangedEventArgs : InstancePropertyChangedEventArgs
    {

        /// <summary>
        /// Reports a change of the "open for editing" state. Old and new values are plain bools, so
        /// both are always defined.
        /// </summary>
        public InstancePropertyOpenStateChangedEventArgs
        (
            InstanceFieldId fieldId,
            bool oldValue,
            bool newValue
        ):base(fieldId)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        /// <summary>
        ///	<para>
        ///     Предыдущее значение состояния "Открыт для внесения изменений".
        ///     </para>	
        /// </summary>		
        public bool OldValue { get; }

        /// <summary>
        ///	<para>
        ///     Текущее значение состояния "Открыт для внесения изменений".
        ///     </para>	
        /// </summary>		
        public bool NewValue { get; }
    }

}
