using System;
using System.Collections.Generic;

namespace Prisarix.CAE.Db.Space
{
    /// <summary>
    /// Пространство устройства, составленное из частей: трансформации частей применяются по порядку.
    /// </summary>
    public sealed class DbWrapperSpace : IDbSpace
    {
        /// <summary>
        /// Создаёт пространство записи из частей.
        /// </summary>
        public DbWrapperSpace(object owner, List<IDbSpaceItem> items)
        {
            Guard.ThrowIf.Argument.IsNull(owner, nameof(owner));
            Guard.ThrowIf.Argument.IsNull(items, nameof(items));
            this.Owner = owner;
            this.Items = items;
        }

        /// <summary>
        /// Запись, которой принадлежит пространство
        /// </summary>
        public object Owner { get; }

        /// <summary>
        /// Части пространства
        /// </summary>
        public IReadOnlyList<IDbSpaceItem> Items { get; }

        /// <inheritdoc />
        public ISpaceItemMatrix3d Transformation
        {
            get
            {
                var result = new SpaceItemMatrix3d();
                foreach (IDbSpaceItem item in this.Items)
                {
                    result = SpaceItemMatrix3d.Multiply(result, item.Transformation);
                }
                return result;
            }
        }
    }
}
