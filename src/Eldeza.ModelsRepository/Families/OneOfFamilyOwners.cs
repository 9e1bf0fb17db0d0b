/*
 * Holds exactly one family owner, which is a product, a product instance or a product view,
 * together with a kind tag that records which one it is. The three reference fields share one slot
 * at offset 8, so the tag is the only record of which field is meaningful. The As accessors check
 * the tag and throw InvalidOperationException on a mismatch, and GetResultFrom uses it to pick one
 * of three callbacks. AsReadOnly, and the implicit conversion built on it, produce a
 * OneOfReadOnlyFamilyOwners by calling AsReadOnly on the held object. A default value carries the
 * enum's zero kind, for which IsValid reports false.
 */
using System.Runtime.InteropServices;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.Families
{
    [StructLayout(LayoutKind.Explicit)]
    [StructShouldBeCheckedBeforeUse(nameof(IsValid))]
    public readonly struct OneOfFamilyOwners
    {
        [FieldOffset(0)]
        private readonly FamilyOwnerKind _familyOwnerKind;
        [FieldOffset(8)]
        private readonly IProduct _ownerAsProduct;
        [FieldOffset(8)]
        private readonly IProductInstance _ownerAsProductInstance;
        [FieldOffset(8)]
        private readonly IProductView _ownerAsProductView;


        /// <summary>
        /// False for default(OneOfFamilyOwners), whose kind is the enum's zero value.
        /// </summary>
        public bool IsValid => _familyOwnerKind != default;


        public OneOfFamilyOwners(IProduct product)
        {
            // Every field is assigned before the guard, and only the product reference is written
            // after it. The shared slot therefore ends up holding just the given product, tagged
            // as Product.
            _ownerAsProduct = default!;
            _ownerAsProductInstance = default!;
            _ownerAsProductView = default!;

            Guard.ThrowIf.Argument.IsNull(product, nameof(product));

            _familyOwnerKind = FamilyOwnerKind.Product;
            _ownerAsProduct = product;
        }


        public OneOfFamilyOwners(IProductInstance productInstance)
        {
            _ownerAsProduct = default!;
            _ownerAsProductInstance = default!;
            _ownerAsProductView = default!;

            Guard.ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));

            _familyOwnerKind = FamilyOwnerKind.ProductInstance;
            _ownerAsProductInstance = productInstance;
        }


        public OneOfFamilyOwners(IProductView productView)
        {
            _ownerAsProduct = default!;
            _ownerAsProductInstance = default!;
            _ownerAsProductView = default!;

            Guard.ThrowIf.Argument.IsNull(productView, nameof(productView));

            _familyOwnerKind = FamilyOwnerKind.View;
            _ownerAsProductView = productView;
        }


        public IProductView AsProductView()
        {
            // Calling this on an owner built from a product throws with the message "expected
            // View, but was Product".
            if (_familyOwnerKind != FamilyOwnerKind.View)
            {
                throw CreateUnexpectedOwnerKindException(_familyOwnerKind, FamilyOwnerKind.View);
            }
            return _ownerAsProductView;
        }

        public IProduct AsProduct()
        {
            if (_familyOwnerKind != FamilyOwnerKind.Product)
            {
                throw CreateUnexpectedOwnerKindException(_familyOwnerKind, FamilyOwnerKind.Product);
            }
            return _ownerAsProduct;
        }

        public IProductInstance AsProductInstance()
        {
            if (_familyOwnerKind != FamilyOwnerKind.ProductInstance)
            {
                throw CreateUnexpectedOwnerKindException(_familyOwnerKind, FamilyOwnerKind.ProductInstance);
            }
            return _ownerAsProductInstance;
        }

        public OneOfReadOnlyFamilyOwners AsReadOnly()
        {
            // A None kind maps to a default read-only owner instead of an error. Any other
            // unlisted kind throws ArgumentOutOfRangeException.
            switch (_familyOwnerKind)
            {
                case FamilyOwnerKind.Product:
                    return new OneOfReadOnlyFamilyOwners(_ownerAsProduct.AsReadOnly());
                case FamilyOwnerKind.ProductInstance:
                    return new OneOfReadOnlyFamilyOwners(_ownerAsProductInstance.AsReadOnly());
                case FamilyOwnerKind.View:
                    return new OneOfReadOnlyFamilyOwners(_ownerAsProductView.AsReadOnly());
                case FamilyOwnerKind.None:
                    return default(OneOfReadOnlyFamilyOwners);
                default:
                    throw new ArgumentOutOfRangeException(nameof(_familyOwnerKind), _familyOwnerKind, null);
            }
        }

        /// <summary>
        /// Lets a writable owner be passed where a read-only one is expected. It goes through
        /// AsReadOnly, so it follows the same per-kind mapping.
        /// </summary>
        public static implicit operator OneOfReadOnlyFamilyOwners(OneOfFamilyOwners value)
        {
            return value.AsReadOnly();
        }

        public TResult GetResultFrom<TResult>(
            Func<IProduct, TResult> productFunc,
            Func<IProductView, TResult> viewFunc,
            Func<IProductInstance, TResult> productInstanceFunc)
        {
            // All three callbacks must be non-null even though only one is invoked. The parameter
            // order is product, view, instance, which differs from the order of the constructors.
            Guard.ThrowIf.Argument.IsNull(productInstanceFunc, nameof(productInstanceFunc));
            Guard.ThrowIf.Argument.IsNull(viewFunc, nameof(viewFunc));
            Guard.ThrowIf.Argument.IsNull(productFunc, nameof(productFunc));

            // For an owner built from a view, only viewFunc runs and its result is returned.
            // Unlike AsReadOnly, None is not handled here and falls to the default branch, which
            // throws ArgumentOutOfRangeException.
            switch (_familyOwnerKind)
            {
                case FamilyOwnerKind.Product:
                    return productFunc(_ownerAsProduct);
                case FamilyOwnerKind.View:
                    return viewFunc(_ownerAsProductView);
                case FamilyOwnerKind.ProductInstance:
                    return productInstanceFunc(_ownerAsProductInstance);
                default:
                    throw new ArgumentOutOfRangeException(nameof(_familyOwnerKind), _familyOwnerKind, null);
            }
        }

        /// <summary>
        /// Shared by the three As accessors. The message names the expected kind first, then the
        /// actual one.
        /// </summary>
        private static InvalidOperationException CreateUnexpectedOwnerKindException(FamilyOwnerKind actual, FamilyOwnerKind expected)
        {
            return new InvalidOperationException($"Invalid familyOwnerKind: expected {expected}, but was {actual}.");
        }
    }
}
