using System;

namespace Prisarix.Studio.Tree
{
    /// <summary>
    /// Пункт контекстного меню элемента дерева.
    /// </summary>
    public sealed class ContextMenuCommandItem
    {
        /// <summary>
        /// Создаёт пункт меню.
        /// </summary>
        /// <param name="name">Имя команды</param>
        /// <param name="text">Текст пункта</param>
        /// <param name="image">Изображение пункта</param>
        /// <param name="toolTip">Подсказка пункта</param>
        public ContextMenuCommandItem(string name, string text, Enum? image, string? toolTip)
        {
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            this.Name = name;
            this.Text = text;
            this.Image = image;
            this.ToolTip = toolTip;
        }

        /// <summary>
        /// Имя команды
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Текст пункта
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Изображение пункта
        /// </summary>
        public Enum? Image { get; set; }

        /// <summary>
        /// Подсказка пункта
        /// </summary>
        public string? ToolTip { get; set; }

        /// <summary>
        /// Доступен ли пункт
        /// </summary>
        public bool Enabled { get; set; } = true;

        /// <summary>
        /// Действие при выборе пункта
        /// </summary>
        public Action<MenuItemClickEventArgs>? ClickDelegate { get; set; }

        /// <summary>
        /// Выполняет действие пункта, если пункт доступен.
        /// </summary>
        public void Click(MenuItemClickEventArgs eventArgs)
        {
            if (this.Enabled)
            {
                this.ClickDelegate?.Invoke(eventArgs);
            }
        }
    }
}
