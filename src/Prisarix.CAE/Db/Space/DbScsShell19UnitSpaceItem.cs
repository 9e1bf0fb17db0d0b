using System;

namespace Prisarix.CAE.Db.Space
{
    /// <summary>
    /// Место устройства в 19-дюймовом корпусе: его трансформация — матрица монтажа в корпусе.
    /// </summary>
    public sealed class DbScsShell19UnitSpaceItem : IDbSpaceItem
    {
        /// <summary>
        /// Создаёт место по матрице монтажа.
        /// </summary>
        public DbScsShell19UnitSpaceItem(SpaceItemMatrix3d mountingMatrix)
        {
            Guard.ThrowIf.Argument.IsNull(mountingMatrix, nameof(mountingMatrix));
            this._mountingMatrix = mountingMatrix;
        }

        /// <inheritdoc />
        public ISpaceItemMatrix3d Transformation => this._mountingMatrix;

        private readonly SpaceItemMatrix3d _mountingMatrix;
    }
}
