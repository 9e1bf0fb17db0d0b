/*
 * Holds either a product or a product instance in one value, tagged by a kind field. Each
 * constructor sets the kind and its one reference. AsProduct and AsProductInstance return the
 * reference only when the kind matches, and GetResultFrom picks a callback by kind. The attribute
 * asks callers to check IsValid before use.
 */
using System;
using System.Runtime.InteropServices;
using Eldeza.Collaboration.Merge.Data.Objects;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;


namespace Eldeza.Collaboration.Merge.Data.Objects
{
	/// <summary>
	/// Both reference fields share offset 8, so only one is meaningful at a time, and
	/// _compositionKind says which one.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	[StructShouldBeCheckedBeforeUse(nameof(IsValid))]
	public readonly struct OneOfProductInstanceCompositionsData
	{
		[FieldOffset(0)]
		private readonly ProductInstanceCompositionKind _compositionKind;

		[FieldOffset(8)]
		private readonly IProductData _compositionAsProduct;

		[FieldOffset(8)]
		private readonly IProductInstanceData _compositionAsProductInstance;


		public bool IsValid => _compositionKind != ProductInstanceCompositionKind.None;


		public OneOfProductInstanceCompositionsData(IProductData product)
		{
			// Both overlapping references are assigned so every field is definitely assigned. The
			// kept reference is written last, after the null guard.
			_compositionAsProduct = null!;
			_compositionAsProductInstance = null!;

			Guard.ThrowIf.Argument.IsNull(product, nameof(product));

			_compositionKind = ProductInstanceCompositionKind.Product;
			_compositionAsProduct = product;
		}


		public OneOfProductInstanceCompositionsData(IProductInstanceData productInstance)
		{
			_compositionAsProduct = null!;
			_compositionAsProductInstance = null!;

			Guard.ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));

			_compositionKind = ProductInstanceCompositionKind.ProductInstance;
			_compositionAsProductInstance = productInstance;
		}


		/// <summary>
		/// Returns the product only when the kind is Product. Any other kind, including None,
		/// throws an InvalidOperationException naming the expected and actual kinds.
		/// </summary>
		public IProductData AsProduct()
		{
			if (_compositionKind == ProductInstanceCompositionKind.Product)
				return _compositionAsProduct;

			throw CreateUnexpectedOwnerKindException(_compositionKind, ProductInstanceCompositionKind.Product);
		}


		public IProductInstanceData AsProductInstance()
		{
			if (_compositionKind == ProductInstanceCompositionKind.ProductInstance)
				return _compositionAsProductInstance;

			throw CreateUnexpectedOwnerKindException(_compositionKind, ProductInstanceCompositionKind.ProductInstance);
		}


        /// <summary>
        /// Both callbacks must be non-null even though only one runs. For a ProductInstance value,
        /// productInstanceFunc gets the instance and its result is returned. Any kind other than
        /// the two handled ones throws ArgumentOutOfRangeException.
        /// </summary>
        public TResult GetResultFrom<TResult>(
            Func<IProductData, TResult> productFunc,
            Func<IProductInstanceData, TResult> productInstanceFunc)
        {
            Guard.ThrowIf.Argument.IsNull(productFunc, nameof(productFunc));
            Guard.ThrowIf.Argument.IsNull(productInstanceFunc, nameof(productInstanceFunc));

            switch (_compositionKind)
            {
                case ProductInstanceCompositionKind.Product:
                    return productFunc(_compositionAsProduct);

                case ProductInstanceCompositionKind.ProductInstance:
                    return productInstanceFunc(_compositionAsProductInstance);

                default:
                    throw new ArgumentOutOfRangeException(nameof(_compositionKind), _compositionKind, null);
            }
        }
        
		/// <summary>
		/// Returned, not thrown, so each caller can write throw with it directly.
		/// </summary>
		private static InvalidOperationException CreateUnexpectedOwnerKindException(
			ProductInstanceCompositionKind actual,
			ProductInstanceCompositionKind expected)
		{
			string message = $"Invalid productInstanceCompositionKind: expected {expected}, but was {actual}.";
			return new(message);
		}
	}
}
