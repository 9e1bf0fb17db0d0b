using System.Collections.Generic;
using System.Collections.Immutable;
using Prisarix.Common.CodeConventions.Attributes;
using System.Linq;

namespace Eldeza.ModelsRepository.DataProvider.Fields
{

    /// <summary>
    ///     <para>
    ///		Поле, содержащее набор уникальных значений.
    ///     </para>	
    /// </summary>
    [Mutable]
    [EquatableValueObject]
    public sealed class DataSetField<TElement> : IDataField<IReadOnlySet<TElement>>
    {

        /// <summary>
        /// Starts as an empty immutable set; after the first SetValue it holds a HashSet instead.
        /// </summary>
        private IReadOnlySet<TElement> _values = ImmutableHashSet<TElement>.Empty;

        /// <summary>
        ///	<para>
        ///	Устанавливает все значения поля.
        ///	</para>	
        /// </summary>		
        public void SetValue
        (
	        IReadOnlySet<TElement> values
        )
        {
	        Guard.ThrowIf.Argument.IsNull(values, nameof(values));
	        // The elements are copied into a new HashSet, so later changes to the caller's set are
	        // not seen. The stored HashSet is mutable, and the getter hands out that same
	        // instance.
	        _values = values.ToHashSet();
        }

        /// <summary>
        ///	<para>
        ///	Возвращает все значения поля.
        ///	</para>	
        /// </summary>			
        public IReadOnlySet<TElement> GetTypedValue()
        {
            return _values;
        }

        object IDataField.GetValue()
        {
        	return _values;
        }

    }

}
