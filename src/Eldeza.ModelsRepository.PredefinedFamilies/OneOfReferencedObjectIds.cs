using System.Runtime.InteropServices;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.PredefinedFamilies;

/// <summary>
/// Represents one of <see cref="Guid"/>s related to available reference objects.
/// </summary>
[StructShouldBeCheckedBeforeUse(nameof(IsValid))]
[StructLayout(LayoutKind.Explicit, Pack = 0, Size = 0, CharSet = CharSet.Ansi)]
public readonly struct OneOfReferencedObjectIds
{
	/// <summary>
	/// Initializes a new instance of the <see cref="OneOfReferencedObjectIds" /> struct.
	/// </summary>
	/// <param name="productId">Value of <see cref="ProductId" />.</param>
	public OneOfReferencedObjectIds(ProductId productId)
	{
		// Both overlapping fields are zeroed first because a struct constructor must assign every
		// field before it returns.
		_productId = default;
		_productInstanceId = default;

		_kind = ReferencedObjectKind.Product;
		// The id is written after the zeroing, so it is not wiped by the default assignment to the
		// overlapping field.
		_productId = productId;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="OneOfReferencedObjectIds" /> struct.
	/// </summary>
	/// <param name="productInstanceId">Value of <see cref="ProductInstanceId" />.</param>
	public OneOfReferencedObjectIds(ProductInstanceId productInstanceId)
	{
		_productId = default;
		_productInstanceId = default;

		_kind = ReferencedObjectKind.ProductInstance;
		// The id is written after the zeroing, so it is not wiped by the default assignment to the
		// overlapping field.
		_productInstanceId = productInstanceId;
	}

	private enum ReferencedObjectKind
	{
		/// <summary>
		/// None is the zero value, so default(OneOfReferencedObjectIds) reports IsValid as false.
		/// </summary>
		None,
		Product,
		ProductInstance
	}

	/// <summary>
	/// The kind tag sits at offset 0 and both ids share offset 8, so only the id named by _kind
	/// holds meaningful data.
	/// </summary>
	[FieldOffset(0)]
	private readonly ReferencedObjectKind _kind;

	[FieldOffset(8)]
	private readonly ProductId _productId;

	/// <summary>
	/// This field overlaps _productId; reading it while _kind is Product reinterprets those bytes,
	/// so every read must be gated on _kind.
	/// </summary>
	[FieldOffset(8)]
	private readonly ProductInstanceId _productInstanceId;

	/// <summary>
	/// Indicates if this instance is valid and could be used.
	/// </summary>
	public bool IsValid => _kind != ReferencedObjectKind.None;

	/// <summary>
	///	Checks whether specified type can be used as <c>TId</c> in <see cref="FromTypedId"/>.
	/// </summary>
	/// <param name="type">The type to check.</param>
	/// <returns><c>true</c> - if the specified type is supported.</returns>
	public static bool IsSupportedIdType(Type type)
	{
		Guard.ThrowIf.Argument.IsNull(type);

		// This must list the same types as the cases in FromTypedId, or the two methods disagree
		// on what is supported.
		return (type == typeof(ProductId)) ||
		       (type == typeof(ProductInstanceId));
	}

	/// <summary>
	///	Factory methods that allows to create instance of <see cref="OneOfReferencedObjectIds"/> from typed ID.
	/// </summary>
	/// <param name="referencedObjectId">Reference object Id.</param>
	public static OneOfReferencedObjectIds FromTypedId(object referencedObjectId)
	{
		Guard.ThrowIf.Argument.IsNull(referencedObjectId);

		switch (referencedObjectId)
		{
			case ProductId productId:
				return new OneOfReferencedObjectIds(productId);

			case ProductInstanceId productInstanceId:
				return new OneOfReferencedObjectIds(productInstanceId);

			// Any other type, including a boxed id of an unlisted kind, is rejected with
			// ArgumentException.
			default:
				throw new ArgumentException(
					$"Referenced object id of type {referencedObjectId.GetType()} is not supported",
					nameof(referencedObjectId));
		}
	}

	/// <summary>
	/// Matches instance to one of value provided.
	/// </summary>
	public TResult GetResultFrom<TResult>(
		Func<ProductId, TResult> fromProductIdFunc,
		Func<ProductInstanceId, TResult> fromProductInstanceIdFunc)
	{
		Guard.ThrowIf.Argument.IsNull(fromProductIdFunc);
		Guard.ThrowIf.Argument.IsNull(fromProductInstanceIdFunc);

		// A default or uninitialized instance reaches the discard arm and throws, so check IsValid
		// before matching.
		return
			_kind switch
			{
				ReferencedObjectKind.Product =>
					fromProductIdFunc(_productId),

				ReferencedObjectKind.ProductInstance =>
					fromProductInstanceIdFunc(_productInstanceId),

				_ => throw new InvalidOperationException($"{nameof(OneOfReferencedObjectIds)} is not initialized")
			};
	}

	/// <summary>
	/// Matches instance to one of value provided.
	/// </summary>
	/// <param name="state">Value to pass as a state to the lambda.</param>
	/// <param name="fromProductIdFunc">Value of <see cref="ProductId" />.</param>
	/// <param name="fromProductInstanceIdFunc">Value of <see cref="ProductInstanceId" />.</param>
	public TResult GetResultFrom<TState, TResult>(
		TState state,
		Func<TState, ProductId, TResult> fromProductIdFunc,
		Func<TState, ProductInstanceId, TResult> fromProductInstanceIdFunc)
	{
		// state is not checked and may be null; it is passed through to whichever callback runs.
		Guard.ThrowIf.Argument.IsNull(fromProductIdFunc);
		Guard.ThrowIf.Argument.IsNull(fromProductInstanceIdFunc);

		return
			_kind switch
			{
				ReferencedObjectKind.Product =>
					fromProductIdFunc(state, _productId),

				ReferencedObjectKind.ProductInstance =>
					fromProductInstanceIdFunc(state, _productInstanceId),

				_ => throw new InvalidOperationException($"{nameof(OneOfReferencedObjectIds)} is not initialized")
			};
	}
}
