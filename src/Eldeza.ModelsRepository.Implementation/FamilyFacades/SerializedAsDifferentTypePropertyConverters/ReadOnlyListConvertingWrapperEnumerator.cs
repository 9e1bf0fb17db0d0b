using System;
using System.Collections;
using System.Collections.Generic;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades.SerializedAsDifferentTypePropertyConverters
{
	/// <summary>
	/// Enumerator that converts each element of an original sequence as it is read. Moving,
	/// resetting and disposing are forwarded to the wrapped enumerator, and Current converts the
	/// wrapped element on demand. Nothing is cached, so each read of Current calls the converter
	/// again.
	/// </summary>
	internal sealed class ReadOnlyListConvertingWrapperEnumerator<TOriginalElement, TConvertedElement> : IEnumerator<TConvertedElement>
	{
		#region Variables

		private readonly BidirectionalSingleValueConverter<TOriginalElement, TConvertedElement> _elementConverter;
		private readonly IEnumerator<TOriginalElement> _originalEnumerator;

		#endregion


		#region Construction and destruction

		public ReadOnlyListConvertingWrapperEnumerator(BidirectionalSingleValueConverter<TOriginalElement, TConvertedElement> elementConverter, IEnumerator<TOriginalElement> originalEnumerator)
		{
			// The converter is not null-checked; a null one fails only when Current is first read.
			Guard.ThrowIf.Argument.IsNull(originalEnumerator, nameof(originalEnumerator));

			_elementConverter = elementConverter;
			_originalEnumerator = originalEnumerator;
		}

		#endregion


		#region Interface IEnumerator

		#region Interface IEnumerator<out T>

		public TConvertedElement Current
		{
			get
			{
				// Reading before MoveNext or after the end behaves as the original enumerator
				// does, then the converter runs on whatever it returned.
				var originalValue = _originalEnumerator.Current;
				return _elementConverter.Convert(originalValue);
			}
		}

		#endregion


		#region Interface IEnumerator

		public bool MoveNext()
		{
			return _originalEnumerator.MoveNext();
		}

		public void Reset()
		{
			_originalEnumerator.Reset();
		}

		object IEnumerator.Current => Current;

		#endregion

		#endregion


		#region Interface IDisposable

		public void Dispose()
		{
			// Disposing here disposes the original enumerator as well, which this enumerator owns.
			_originalEnumerator.Dispose();
		}

		#endregion
	}
}
