/*
 * Per-object move data: the id of a product instance or family, and the transformation matrix to
 * apply to it.
 */
using Eldeza.ModelsRepository.DataProvider;
using Guard;
using Prisarix.Common.ValueObjects.Common;
using System;

namespace Eldeza.Editor.Basic.Events.Moving
{
    public sealed class MoveSpaceObjectEventArgs : EventArgs
    {
        /// <summary>
        /// The matrix is passed as an in (readonly reference) parameter. Only the id is validated,
        /// through its IsValid flag; the matrix is accepted as given.
        /// </summary>
        public MoveSpaceObjectEventArgs(ProductInstanceOrFamilyId dataModelId, in TransformationMatrixStruct transformMatrix)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(dataModelId.IsValid);
            this.DataModelId = dataModelId;
            this.TransformMatrix = transformMatrix;
        }

        /// <summary>
        /// Объект данных модели
        /// </summary>
        public ProductInstanceOrFamilyId DataModelId { get; }

        /// <summary>
        /// Матрица перемещения
        /// </summary>
        public TransformationMatrixStruct TransformMatrix { get; }
    }
}
