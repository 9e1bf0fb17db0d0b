using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.DataProvider.Fields
{

    /// <summary>
    ///     <para>
    ///     Поле, содержащее значение заданного типа.
    ///     </para>	
    /// </summary>
	[ProhibitInheritance]
    [Mutable]
    [EquatableValueObject]
    internal sealed class DataField<TValue> : IDataField<TValue>
    {
        /// <summary>
        /// Always holds a non-null value, because both the constructor and SetValue reject null.
        /// </summary>
        private TValue _value;

        /// <summary>
        /// A default value is required, so a new field never holds null even before the first set.
        /// </summary>
        public DataField(TValue defValue)
        {
            Guard.ThrowIf.Argument.IsNull(defValue, nameof(defValue));
            _value = defValue;
        }

        /// <summary>
        ///	<para>
        ///	Устанавливает значение поля.
        ///	</para>	
        /// </summary>		
        public void SetValue
        (
	        TValue value
        )
        {
	        // Null is rejected here as in the constructor, which keeps the non-null rule for the
	        // whole life of the field.
	        Guard.ThrowIf.Argument.IsNull(value, nameof(value));
	        _value = value;
        }

        /// <summary>
        ///	<para>
        ///	Возвращает значение поля.
        ///	</para>	
        /// </summary>			
        public TValue GetTypedValue()
        {
	        return _value;
        }

        object IDataField.GetValue()
        {
            return _value;
        }
    }

}
