using System;
using System.Collections;
using System.Collections.Generic;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades.SerializedAsDifferentTypePropertyConverters
{
	/// <summary>
	/// Enumerator that shows a dictionary's pairs with keys and values converted to other types.
	/// Moving, resetting and disposing are forwarded to the original enumerator. Conversion happens
	/// only when Current is read, so no converted copy of the dictionary is ever built.
	/// </summary>
	internal sealed class ReadOnlyDictionaryConvertingWrapperEnumerator<TOriginalKey, TOriginalValue, TConvertedKey, TConvertedValue> : IEnumerator<KeyValuePair<TConvertedKey, TConvertedValue>>
	{
		#region Variables

		private readonly BidirectionalSingleValueConverter<TOriginalKey, TConvertedKey> _keyConverter;
		private readonly BidirectionalSingleValueConverter<TOriginalValue, TConvertedValue> _valueConverter;
		private readonly IEnumerator<KeyValuePair<TOriginalKey, TOriginalValue>> _originalEnumerator;

		#endregion


		#region Construction and destruction

		public ReadOnlyDictionaryConvertingWrapperEnumerator(BidirectionalSingleValueConverter<TOriginalKey, TConvertedKey> keyConverter, BidirectionalSingleValueConverter<TOriginalValue, TConvertedValue> valueConverter, IEnumerator<KeyValuePair<TOriginalKey, TOriginalValue>> originalEnumerator)
		{
			// Only the enumerator is checked; a null converter fails only on the first read of
			// Current.
			Guard.ThrowIf.Argument.IsNull(originalEnumerator, nameof(originalEnumerator));

			_originalEnumerator = originalEnumerator;
			_keyConverter = keyConverter;
			_valueConverter = valueConverter;
		}

		#endregion


		#region Interface IEnumerator

		#region Interface IEnumerator<out T>

		public KeyValuePair<TConvertedKey, TConvertedValue> Current
		{
			// Both converters run on every read, so reading Current twice for one pair converts
			// its key twice and its value twice, and builds two equal pairs.
			get
			{
				var originalValue = _originalEnumerator.Current;

				var convertedKey = _keyConverter.Convert(originalValue.Key);
				var convertedValue = _valueConverter.Convert(originalValue.Value);

				return new KeyValuePair<TConvertedKey, TConvertedValue>(convertedKey, convertedValue);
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

		/// <summary>
		/// The non-generic Current boxes a freshly converted pair on each read.
		/// </summary>
		object IEnumerator.Current => Current;

		#endregion

		#endregion


		#region Interface IDisposable

		public void Dispose()
		{
			_originalEnumerator.Dispose();
		}

		#endregion
	}
}
