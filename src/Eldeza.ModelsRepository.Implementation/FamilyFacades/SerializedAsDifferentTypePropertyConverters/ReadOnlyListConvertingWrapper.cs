/*
 * Read-only list view whose elements are converted to another type as they are read. Count and
 * indexing go to the original list. Enumeration wraps the original list's enumerator in
 * ReadOnlyListConvertingWrapperEnumerator. The wrapper holds only a reference to the original
 * list, so every element read runs the converter again.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades.SerializedAsDifferentTypePropertyConverters
{
	internal sealed class ReadOnlyListConvertingWrapper<TOriginalElement, TConvertedElement> : IReadOnlyList<TConvertedElement>
	{
		#region Variables

		private readonly BidirectionalSingleValueConverter<TOriginalElement, TConvertedElement> _elementConverter;
		private readonly IReadOnlyList<TOriginalElement> _originalList;
		
		#endregion


		#region Construction and destruction

		public ReadOnlyListConvertingWrapper(BidirectionalSingleValueConverter<TOriginalElement, TConvertedElement> elementConverter, IReadOnlyList<TOriginalElement> originalList)
		{
			Guard.ThrowIf.Argument.IsNull(originalList, nameof(originalList));

			_elementConverter = elementConverter;
			_originalList = originalList;
		}

		#endregion


		#region Interface IEnumerable

		public IEnumerator<TConvertedElement> GetEnumerator()
		{
			// Each call builds a new converting enumerator over a new enumerator of the original
			// list, so separate enumerations are independent.
			return new ReadOnlyListConvertingWrapperEnumerator<TOriginalElement, TConvertedElement>(_elementConverter, _originalList.GetEnumerator());
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion


		#region Interface IReadOnlyCollection<out T>

		/// <summary>
		/// Count matches the original list, since elements are converted one for one.
		/// </summary>
		public int Count => _originalList.Count;

		#endregion


		#region Interface IReadOnlyList<out T>

		public TConvertedElement this[int index]
		{
			get
			{
				// An out-of-range index throws from the original list before any conversion runs.
				var originalElement = _originalList[index];
				return _elementConverter.Convert(originalElement);
			}
		}

		#endregion
	}
}
