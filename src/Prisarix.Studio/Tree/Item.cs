namespace Prisarix.Studio.Tree
{
    /// <summary>
    /// Элемент дерева: имя, отображаемый текст и родитель.
    /// </summary>
    public class Item : IItem
    {
        /// <summary>
        /// Имя элемента
        /// </summary>
        public virtual string Name { get; set; } = string.Empty;

        /// <summary>
        /// Отображаемый текст элемента
        /// </summary>
        public virtual string Text { get; set; } = string.Empty;

        /// <summary>
        /// Родитель элемента в дереве (элемент или владелец коллекции), null — корень
        /// </summary>
        public object? Parent { get; internal set; }

        /// <inheritdoc />
        System.Collections.Generic.IEnumerable<System.Enum> IItem.Images => this.GetImages();

        /// <summary>
        /// Изображения элемента в дереве; по умолчанию — нет.
        /// </summary>
        protected virtual System.Collections.Generic.IEnumerable<System.Enum> GetImages() => System.Array.Empty<System.Enum>();

        /// <summary>
        /// Можно ли раскрыть элемент в дереве
        /// </summary>
        public virtual bool AllowExpand => false;

        /// <summary>
        /// Ближайший предок заданного типа (элемент или владелец коллекции) или null.
        /// </summary>
        public T? GetParent<T>() where T : class
        {
            object? parent = this.Parent;
            while (parent is not null)
            {
                if (parent is T found)
                {
                    return found;
                }
                parent = (parent as Item)?.Parent;
            }
            return null;
        }

        /// <inheritdoc />
        public override string ToString() => this.Text;
    }
}
