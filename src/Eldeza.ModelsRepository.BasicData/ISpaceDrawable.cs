/*
 * Declares the base for drawables placed in space by a transformation matrix. Unlike the
 * per-instance transformations of other facades, this one is locked by default.
 */
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.BasicData.Properties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData;

public interface ISpaceDrawable : IDrawable
{
    [FamilyProperty(nameof(GraphicElement.Transformation), nameof(CoordinatesAndOrientation), nameof(GraphicElement), PropertyEditMode.Hidden, lockState: LockState.LockDefault)]
    TransformationMatrix Transformation { get; }
}
