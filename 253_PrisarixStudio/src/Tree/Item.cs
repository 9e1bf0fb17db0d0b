namespace Prisarix.Studio.Tree
{
    /// <summary>
    /// Элемент дерева: имя, отображаемый текст и родитель.
    /// </summary>
    public class Item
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
        public override string ToString() => this.Text;
    }
}
