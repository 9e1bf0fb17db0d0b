using System.Collections.Generic;
using System.Collections.Immutable;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.DataProvider.Fields
{

    /// <summary>
    ///     <para>
    ///		Поле, содержащее набор упорядоченных значений.
    ///     </para>	
    /// </summary>
    [Mutable]
    [EquatableValueObject]
    public sealed class DataListField<TElement> : IDataField<IReadOnlyList<TElement>>
    {
        /// <summary>
        /// Starts as an empty immutable array, so reading the field before any set returns an empty
        /// list, not null.
        /// </summary>
        private ImmutableArray<TElement> _values = ImmutableArray<TElement>.Empty;

        /// <summary>
        ///	<para>
        ///	Устанавливает все значения поля.
        ///	</para>	
        /// </summary>		
        public void SetValue
        (
	        IReadOnlyList<TElement> values
        )
        {
	        Guard.ThrowIf.Argument.IsNull(values, nameof(values));
	        // Copies the elements in their given order into an immutable array; changes to the
	        // caller's list afterwards are not seen.
	        _values = ImmutableArray.CreateRange(values);
        }

        /// <summary>
        ///	<para>
        ///	Возвращает все значения поля.
        ///	</para>	
        /// </summary>			
        public IReadOnlyList<TElement> GetTypedValue()
        {
            return _values;
        }

        object IDataField.GetValue()
        {
        	return _values;
        }

    }

}
