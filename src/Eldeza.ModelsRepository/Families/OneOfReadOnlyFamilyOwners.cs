/*
 * Read-only counterpart of OneOfFamilyOwners: it holds one read-only product, product instance or
 * product view. A kind tag selects which of the three references overlaid at offset 8 is
 * meaningful. The As accessors return the held reference only when the tag matches and otherwise
 * throw InvalidOperationException. GetResultFrom calls the single callback that matches the tag. A
 * default value has the enum's zero kind, for which IsValid reports false.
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
    public readonly struct OneOfReadOnlyFamilyOwners
    {
        [FieldOffset(0)]
        private readonly FamilyOwnerKind _familyOwnerKind;
        [FieldOffset(8)]
        private readonly IReadOnlyProduct _ownerAsProduct;
        [FieldOffset(8)]
        private readonly IReadOnlyProductInstance _ownerAsProductInstance;
        [FieldOffset(8)]
        private readonly IReadOnlyProductView _ownerAsProductView;


        /// <summary>
        /// False for default(OneOfReadOnlyFamilyOwners), which includes the value that
        /// OneOfFamilyOwners.AsReadOnly returns for a None kind.
        /// </summary>
        public bool IsValid => _familyOwnerKind != default;

        public OneOfReadOnlyFamilyOwners(IReadOnlyProduct product)
        {
            // All fields are cleared before the null check, and only the product reference and its
            // kind are set after it.
            _ownerAsProduct = default!;
            _ownerAsProductInstance = default!;
            _ownerAsProductView = default!;

            Guard.ThrowIf.Argument.IsNull(product, nameof(product));

            _familyOwnerKind = FamilyOwnerKind.Product;
            _ownerAsProduct = product;
        }


        public OneOfReadOnlyFamilyOwners(IReadOnlyProductInstance productInstance)
        {
            _ownerAsProduct = default!;
            _ownerAsProductInstance = default!;
            _ownerAsProductView = default!;

            Guard.ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));

            _familyOwnerKind = FamilyOwnerKind.ProductInstance;
            _ownerAsProductInstance = productInstance;
        }


        public OneOfReadOnlyFamilyOwners(IReadOnlyProductView productView)
        {
            _ownerAsProduct = default!;
            _ownerAsProductInstance = default!;
            _ownerAsProductView = default!;

            Guard.ThrowIf.Argument.IsNull(productView, nameof(productView));

            _familyOwnerKind = FamilyOwnerKind.View;
            _ownerAsProductView = productView;
        }


        public IReadOnlyProductView AsProductView()
        {
            // An owner built from a read-only product instance throws here with the message
            // "expected View, but was ProductInstance".
            if (_familyOwnerKind != FamilyOwnerKind.View)
            {
                throw CreateUnexpectedOwnerKindException(_familyOwnerKind, FamilyOwnerKind.View);
            }
            return _ownerAsProductView;
        }

        public IReadOnlyProduct AsProduct()
        {
            if (_familyOwnerKind != FamilyOwnerKind.Product)
            {
                throw CreateUnexpectedOwnerKindException(_familyOwnerKind, FamilyOwnerKind.Product);
            }
            return _ownerAsProduct;
        }

        public IReadOnlyProductInstance AsProductInstance()
        {
            if (_familyOwnerKind != FamilyOwnerKind.ProductInstance)
            {
                throw CreateUnexpectedOwnerKindException(_familyOwnerKind, FamilyOwnerKind.ProductInstance);
            }
            return _ownerAsProductInstance;
        }

        public TResult GetResultFrom<TResult>(
            Func<IReadOnlyProduct, TResult> fromProductFunc,
            Func<IReadOnlyProductView, TResult> fromViewFunc,
            Func<IReadOnlyProductInstance, TResult> fromProductInstanceFunc)
        {
            // The callbacks are checked in parameter order, so if several are null the error names
            // fromProductFunc first.
            Guard.ThrowIf.Argument.IsNull(fromProductFunc, nameof(fromProductFunc));
            Guard.ThrowIf.Argument.IsNull(fromViewFunc, nameof(fromViewFunc));
            Guard.ThrowIf.Argument.IsNull(fromProductInstanceFunc, nameof(fromProductInstanceFunc));

            // Only the three owner kinds are dispatched. Any other kind, None included, throws
            // ArgumentOutOfRangeException.
            switch (_familyOwnerKind)
            {
                case FamilyOwnerKind.Product:
                    return fromProductFunc(_ownerAsProduct);
                case FamilyOwnerKind.View:
                    return fromViewFunc(_ownerAsProductView);
                case FamilyOwnerKind.ProductInstance:
                    return fromProductInstanceFunc(_ownerAsProductInstance);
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
