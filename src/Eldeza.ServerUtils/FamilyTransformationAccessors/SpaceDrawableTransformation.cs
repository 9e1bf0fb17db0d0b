/*
 * Multiplies a given matrix onto a space-drawable family's stored transformation and writes the
 * product back through its editable facade.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.FamilyTransformationAccessors;

internal static class SpaceDrawableTransformation
{
    public static void TransformBy(
        this PredefinedFamily<ISpaceDrawable> family,
        TransformationMatrix transformationMatrix)
    {
        Guard.ThrowIf.Argument.IsNull(transformationMatrix);

        // The argument is the left operand, and swapping the operands of a matrix product
        // generally changes the result.
        TransformationMatrix newTransformation = transformationMatrix * family.Facade().Transformation;
        family
            .EditableFacade()
            .SetProperty(f => f.Transformation, newTransformation);
    }
}
