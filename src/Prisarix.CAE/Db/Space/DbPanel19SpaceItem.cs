using System;

namespace Prisarix.CAE.Db.Space
{
    /// <summary>
    /// Панель 19-дюймового формата: её геометрия задана в собственных координатах панели, поэтому
    /// в пространство устройства она входит без дополнительного сдвига.
    /// </summary>
    public sealed class DbPanel19SpaceItem : IDbSpaceItem
    {
        /// <summary>
        /// Создаёт часть пространства для панели.
        /// </summary>
        public DbPanel19SpaceItem(object panel)
        {
            Guard.ThrowIf.Argument.IsNull(panel, nameof(panel));
            this.Panel = panel;
        }

        /// <summary>
        /// Панель
        /// </summary>
        public object Panel { get; }

        /// <inheritdoc />
        public ISpaceItemMatrix3d Transformation { get; } = new SpaceItemMatrix3d();
    }
}
