/*
 * Adapts a generic cloned predefined family into a typed facade so that each subclass handles one
 * family type. Callers pass the untyped family, it is null-checked and converted with
 * AsPredefined<TFamily>, and the typed overload in the derived class then does the real change to
 * the clone.
 */
using Eldeza.Functional;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ServerUtils.FamilyTransformationAccessors;

namespace Eldeza.ServerUtils.ClonedFamilyModifiers
{
    internal abstract class ClonedFamilyModifier<TFamily> : IClonedFamilyModifier, IFamilyAccessor
            where TFamily : class, IPredefinedFamilyFacade
    {
        /// <summary>
        /// Reports the facade interface this modifier is bound to, taken from the generic argument.
        /// </summary>
        public Type BaseSupportingFamilyType => typeof(TFamily);

        public void ModifyClonedFamily(IPredefinedFamily clonedFamily, IProduct destinationProduct)
        {
            Guard.ThrowIf.Argument.IsNull(destinationProduct, nameof(destinationProduct));
            Guard.ThrowIf.Argument.IsNull(clonedFamily, nameof(clonedFamily));

            // The destination product is checked before the cloned family, so a call with both
            // arguments null reports destinationProduct.
            ModifyClonedFamily(clonedFamily.AsPredefined<TFamily>(), destinationProduct);
        }

        /// <summary>
        /// Implemented by subclasses, which receive a typed wrapper around the clone that is
        /// already non-null.
        /// </summary>
        protected abstract void ModifyClonedFamily(PredefinedFamily<TFamily> clonedFacadeSetter, IProduct destinationProduct);
    }
}
