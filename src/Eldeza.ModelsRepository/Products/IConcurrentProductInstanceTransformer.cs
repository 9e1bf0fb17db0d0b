/*
 * Reads and writes the transformation matrix of a product instance. It also exposes the family id,
 * instance field id and read-only typed property that hold the matrix. Methods that change the
 * matrix take writable instances, while the getters take read-only ones.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.Products;

public interface IConcurrentProductInstanceTransformer
{
    void SetTransformationMatrix(IProductInstance productInstance, TransformationMatrix transformationMatrix);

    TransformationMatrix GetTransformationMatrix(IReadOnlyProductInstance productInstance);

    FamilyId GetTransformationFamilyId(IReadOnlyProductInstance productInstance);

    IReadOnlyPropertyInstance<TransformationMatrix> GetTransformationProperty(IReadOnlyProductInstance productInstance);

    InstanceFieldId GetTransformationInstanceFieldId(IReadOnlyProductInstance productInstance);

    void TransformBy(IProductInstance productInstance, TransformationMatrix matrix);

    void ClearTransformationMatrix(IProductInstance productInstance);
}
