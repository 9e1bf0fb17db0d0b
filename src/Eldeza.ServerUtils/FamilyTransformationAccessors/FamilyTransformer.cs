/*
 * Adds reading of a family's transformation matrix to a transformation setter, going through the
 * same typed-view dispatch as the setter's move and clone paths.
 */
using Eldeza.Geometry;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.FamilyTransformationAccessors;

internal abstract class FamilyTransformer<T> : FamilyTransformationSetter<T>, IFamilyTransformationGetter where T : class, IPredefinedFamilyFacade
{
    public TransformationMatrix GetTransformationMatrix(IReadOnlyPredefinedFamily family)
    {
        Guard
            .ThrowIf
            .Argument
            .IsNull(family, nameof(family));
        
        return GetTransformationMatrix(family.AsPredefined<T>());
    }

    protected abstract TransformationMatrix GetTransformationMatrix(ReadOnlyPredefinedFamily<T> family);
}
