/*
 * Holds an optional non-null traversal result. The parameterless constructor makes an empty
 * result, and TryGetData returns the value only when one was supplied.
 */
using System.Diagnostics.CodeAnalysis;
namespace Eldeza.ModelsRepository.Products
{
	public sealed class TraversalResult<T>
	{
		[MaybeNull]
		private readonly T _data;
		private readonly bool _hasValue;

		/// <summary>
		/// No data is stored here, so TryGetData returns false with default(T).
		/// </summary>
		public TraversalResult()
		{
		}

		public TraversalResult(T data)
		{
			// Null is rejected, so a result that has a value always holds non-null data.
			Guard.ThrowIf.Argument.IsNull(data, nameof(data));
			_data = data;
			_hasValue = true;
		}

		public bool TryGetData([MaybeNullWhen(false)] out T data)
		{
			if (_hasValue)
			{
				data = _data;
				return true;
			}
			data = default(T);
			return false;
		}
	}
}
