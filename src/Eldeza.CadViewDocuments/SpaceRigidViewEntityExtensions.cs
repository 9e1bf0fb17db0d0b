namespace Eldeza.CadViewDocuments
{
    using System.Diagnostics.CodeAnalysis;

    using global::Eldeza.CadViewEntities;
    using global::Eldeza.ModelsRepository.BasicData;
    using global::Eldeza.ModelsRepository.DataProvider;

    /// <summary>
    /// Contains extention methods to simplify some operations on <see cref="SpaceRigidViewEntity"/>s.
    /// </summary>
    public static class SpaceRigidViewEntityExtensions
    {
        /// <summary>
        /// Determines whether <see cref="SpaceRigidViewEntity"/> represents an instance of product and retrieves
        /// its <see cref="ProductInstanceId"/> if it does.
        /// </summary>
        /// <param name="entity">An instance of <see cref="SpaceRigidViewEntity"/> to operate on.</param>
        /// <param name="id">
        /// A <see cref="ProductInstanceId"/> to copy <see cref="ProductInstanceId"/> of given <see cref="SpaceRigidViewEntity"/> to.
        /// Used only return value is <see langword="true"/>, otherwise <see cref="ProductInstanceId.Empty"/> is assigned.
        /// </param>
        /// <returns>
        /// The value of <see langword="true"/> when <paramref name="entity"/> represents an instance
        /// of product and it ha a valid <see cref="ProductInstanceId"/>, otherwise <see langword="false"/>.
        /// </returns>
        public static bool TryGetProductInstanceId(this SpaceRigidViewEntity entity, out ProductInstanceId id)
        {
            Guard.ThrowIf.Argument.IsNull(entity, nameof(entity));

            // A true result needs a ProductInstanceViewRepresentation, and any other
            // representation type counts as "not a product".
            if (entity.TryGetViewRepresentation<ProductInstanceViewRepresentation>(out var viewRepresentation))
            {
                id = viewRepresentation.Id.GetProductInstanceId();
                return true;
            }

            // On failure the out value is always Empty, never left unassigned, so callers may read
            // it without checking the result.
            id = ProductInstanceId.Empty;
            return false;
        }

        /// <summary>
        /// Retrieves the <see cref="IViewRepresentation"/> of given <paramref name="entity"/> to the given variable.
        /// </summary>
        /// <typeparam name="T">A type of <see cref="IViewRepresentation"/> to retrieve from entity.</typeparam>
        /// <param name="entity">An instance of <see cref="SpaceRigidViewEntity"/> to operate on.</param>
        /// <param name="viewRepresentation">
        /// A variable to save <see cref="IViewRepresentation"/> to, if requested step has succeeded,
        /// otherwise, unchanged.
        /// </param>
        /// <returns>
        /// <c>true</c> if <paramref name="entity"/> into <paramref name="viewRepresentation"/>;
        /// otherwise, <c>false</c> stating that, for example, such type doesn't exist.
        /// </returns>
        public static bool TryGetViewRepresentation<T>(this SpaceRigidViewEntity entity, [MaybeNullWhen(false)] out T viewRepresentation) where T : IViewRepresentation
        {
            Guard.ThrowIf.Argument.IsNull(entity, nameof(entity));

            // An entity with no mediator is treated like one with no representation, and it yields
            // false instead of throwing.
            var representation = entity.RepresentationMediator?.ViewRepresentation;

            if (representation is T found)
            {
                viewRepresentation = found;
                return true;
            }

            // For reference types the out value is null on failure, which matches the
            // MaybeNullWhen(false) contract.
            viewRepresentation = default(T);
            return false;
        }

        /// <summary>
        /// Retrieves the <see cref="IViewRepresentation"/> of given <paramref name="entity"/> which is corresponded to a
        /// family instance created fromp one of allowed template kinds.
        /// </summary>
        /// <param name="entity">An instance of <see cref="SpaceRigidViewEntity"/> to operate on.</param>
        /// <param name="allowedTemplateKinds">Allowed template kinds of a family representation to retrieved from given entity.</param>
        /// <param name="viewRepresentation">A variable to which <see cref="IViewRepresentation"/> of entity will be copied if step succeeded; otherwise, unchanged.</param>
        /// <returns><c>true</c> if <paramref name="entity"/> into <paramref name="viewRepresentation"/>; otherwise, <c>false</c> stating that, for example, such type doesn't exist.</returns>
        public static bool TryGetTemplatedFamilyViewRepresentation(
            this SpaceRigidViewEntity entity,
            FamilyByTemplateKind allowedTemplateKinds,
            [MaybeNullWhen(false)] out IViewRepresentation viewRepresentation)
        {
            Guard.ThrowIf.Argument.IsNull(entity, nameof(entity));

            // The out value is assigned before the checks below. A false result can therefore
            // still leave a non-null representation in it, for example when the family kind is not
            // allowed.
            viewRepresentation = entity.RepresentationMediator?.ViewRepresentation;

            if (viewRepresentation is null)
            {
                return false;
            }

            // Representations without a family id, such as ones not built from a family, fail
            // here.
            if (!viewRepresentation.Id.TryGetFamilyId(out var familyId))
            {
                return false;
            }

            // Template kinds are combined as flags, so any shared bit is a match. Passing a set of
            // several kinds accepts a family of any one of them, and passing zero never matches.
            return (FamilyByTemplateIdProvider.GetTemplateKind(familyId) & allowedTemplateKinds) is not 0;
        }

        /// <summary>
        /// Determines whether or not <see cref="SpaceRigidViewEntity"/> represents an instance of product which
        /// is set to be visible and retrives the corresponded <see cref="ProductInstanceViewRepresentation"/>
        /// (if such is achieved) to the given variable.
        /// </summary>
        /// <param name="entity">An instance of <see cref="SpaceRigidViewEntity"/> to operate on.</param>
        /// <param name="productInstanceViewRepresentation">
        /// A variable of <see cref="ProductInstanceViewRepresentation"/> type to copy
        /// <see cref="ProductInstanceViewRepresentation"/> to, if achieved, otherwise, <c>null</c>.
        /// </param>
        /// <returns>
        /// A value of <c>true</c> if given <see cref="SpaceRigidViewEntity"/> represents an instance
        /// of product which is set to be visible, otherwise, <c>false</c>.
        /// </returns>
        public static bool IsEntityAnInstanceOfVisibleProduct(
            this SpaceRigidViewEntity entity,
            [MaybeNullWhen(false)] out ProductInstanceViewRepresentation productInstanceViewRepresentation)
        {
            Guard.ThrowIf.Argument.IsNull(entity, nameof(entity));

            // A failed lookup leaves a default value, and the explicit null assignment is kept to
            // state the contract.
            if (!entity.TryGetViewRepresentation(out productInstanceViewRepresentation))
            {
                productInstanceViewRepresentation = null;
                return false;
            }

            // Only product instances reach this point, so a visible non-product entity still
            // yields false.
            return productInstanceViewRepresentation.IsProductVisible();
        }
    }
}
