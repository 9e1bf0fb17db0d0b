/*
 * Base class for setters that bind to one family interface T. The untyped entry points for moving
 * and cloning check their arguments for null. They then wrap the families as typed T views with
 * AsPredefined and hand them to the abstract overloads that subclasses implement.
 * BaseSupportingFamilyType reports T, which is the type the accessor helper matches against family
 * interface types and uses to order accessors from most to least specific.
 */
using Eldeza.Geometry;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ServerUtils.Moving.DependencyProviders;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.FamilyTransformationAccessors;

internal abstract class FamilyTransformationSetter<T> : IMovedFamilyTransformationSetter, IClonedFamilyTransformationSetter where T : class, IPredefinedFamilyFacade
{
    /// <summary>
    /// Generic T means this type is fixed per subclass; two subclasses with the same T would fail
    /// the helper's duplicate-type check.
    /// </summary>
    public Type BaseSupportingFamilyType => typeof(T);
    
    /// <summary>
    /// Entry point for cloning: both the source and the clone are viewed as T before the typed
    /// overload gets the move matrix and clone map.
    /// </summary>
    public void TransformClonedFamily(
        IRepositoryReadAccess readAccess,
        IReadOnlyPredefinedFamily sourceFamily,
        IPredefinedFamily clonedFamily,
        TransformationMatrix transformBy,
        ICloneMap cloneMap
    )
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        Guard.ThrowIf.Argument.IsNull(sourceFamily, nameof(sourceFamily));
        Guard.ThrowIf.Argument.IsNull(clonedFamily, nameof(clonedFamily));
        Guard.ThrowIf.Argument.IsNull(transformBy, nameof(transformBy));
        Guard.ThrowIf.Argument.IsNull(cloneMap, nameof(cloneMap));

        TransformClonedFamily(
            readAccess,
            sourceFamily.AsPredefined<T>(),
            clonedFamily.AsPredefined<T>(),
            transformBy,
            cloneMap);
    }

    /// <summary>
    /// Entry point for moving an existing family, with its arguments checked in the order the
    /// subclass signature does not use. The typed overload receives them unchanged apart from the
    /// family view.
    /// </summary>
    public void TransformBy(
        IPredefinedFamily family,
        MovedObjectAdditionalParameters additionalParameters,
        IRepositoryReadAccess readAccess,
        TransformationMatrix transformationMatrix)
    {
        Guard.ThrowIf.Argument.IsNull(transformationMatrix, nameof(transformationMatrix));
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        Guard.ThrowIf.Argument.IsNull(additionalParameters, nameof(additionalParameters));        
        Guard.ThrowIf.Argument.IsNull(family, nameof(family));        

        TransformBy(
            family.AsPredefined<T>(),
            additionalParameters,
            readAccess,
            transformationMatrix);
    }
    
    protected abstract void TransformBy(
        PredefinedFamily<T> family,
        MovedObjectAdditionalParameters additionalParameters,
        IRepositoryReadAccess readAccess,
        TransformationMatrix transformationMatrix
    );

    protected abstract void TransformClonedFamily(
        IRepositoryReadAccess readAccess,
        ReadOnlyPredefinedFamily<T> sourceFamily,
        PredefinedFamily<T> clonedFamily,
        TransformationMatrix transformBy,
        ICloneMap cloneMap
    );
};
