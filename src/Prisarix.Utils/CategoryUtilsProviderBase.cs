using Prisarix.Data;

namespace Prisarix.Utils
{
    /// <summary>
    /// Запись базы, которая меняет свой путь в дереве через <see cref="CategoryUtils"/>.
    /// </summary>
    public abstract class CategoryUtilsProviderBase : DbObject
    {
        /// <summary>
        /// Сообщает, что путь записи вот-вот изменится; возвращает, разрешено ли изменение.
        /// </summary>
        public bool RaiseCategoryChanging() => this.OnCategoryChanging();

        /// <summary>
        /// Сообщает об изменении пути записи.
        /// </summary>
        public void RaiseCategoryChanged() => this.OnCategoryChanged();
    }
}
