using System.Collections.Generic;
using System.Collections.Immutable;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.DataProvider.Fields
{

    /// <summary>
    ///     <para>
    ///		Поле, содержащее набор пар "ключ-значение".
    ///     </para>	
    /// </summary>
    [Mutable]
    [EquatableValueObject]
    public sealed class DataDictionaryField<TKey, TValue> : IDataField<IReadOnlyDictionary<TKey, TValue>>
    {

        /// <summary>
        /// Starts as an empty immutable dictionary, so reading the field before any set returns an
        /// empty dictionary, never null.
        /// </summary>
        private ImmutableDictionary<TKey, TValue> _values = ImmutableDictionary<TKey, TValue>.Empty;

        /// <summary>
        ///	<para>
        ///	Устанавливает все значения поля.
        ///	</para>	
        /// </summary>		
        public void SetValue
        (
	        IReadOnlyDictionary<TKey, TValue> values
        )
        {
	        Guard.ThrowIf.Argument.IsNull(values, nameof(values));
	        // The input is copied into an immutable dictionary, so later changes to the caller's
	        // dictionary do not reach the field, and the returned value cannot be changed by
	        // readers.
	        _values = ImmutableDictionary.CreateRange(values);
        }

        /// <summary>
        ///	<para>
        ///	Возвращает все значения поля.
        ///	</para>	
        /// </summary>			
        public IReadOnlyDictionary<TKey, TValue> GetTypedValue()
        {
            return _values;
        }

        /// <summary>
        /// Returns the same immutable dictionary as the typed getter, boxed as object for callers
        /// that do not know the field's type.
        /// </summary>
        object IDataField.GetValue()
        {
        	return _values;
        }

    }

}
