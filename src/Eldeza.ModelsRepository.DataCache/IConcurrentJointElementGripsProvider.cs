/*
 * Computes grip positions for a product instance given the world transformation of its parent.
 */
using System.Collections.Generic;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataCache;

public interface IConcurrentJointElementGripsProvider
{
    IReadOnlyList<Position3D> GetGripPositions(
        IProductInstanceData instance,
        TransformationMatrixStruct parentWorldTransformation);
}
