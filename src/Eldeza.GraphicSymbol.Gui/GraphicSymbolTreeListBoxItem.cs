using System.Collections.Generic;
using System.ComponentModel;
using Eldeza.Windows.Input.TreeViewItem;
using Prisarix.Common.Guard;
using System.Drawing;

namespace Eldeza.GraphicSymbol.Gui
{
    /// <summary>
    /// представляет элемент списка <c>TreeListBox</c>.
    /// </summary>
    public sealed class GraphicSymbolTreeListBoxItem : FilteringSortedTreeListBoxItem<GraphicSymbolTreeListBoxItem>
    {
        // Иконка развернутого элемента.
        private Bitmap _expandedIcon;

        // Иконка свернутого элемента.
        private Bitmap _collapsedIcon;

        // Текущая иконка.
        private Bitmap _icon;

        /// <summary>
        /// Инициализирует экземпляр <see cref="GraphicSymbolTreeListBoxItem"/> для заданного имени.
        /// </summary>
        /// <param name="name"></param>
        public GraphicSymbolTreeListBoxItem(string name) : base(name)
        {
            // Rejects a null name even though the base constructor has already received it.
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            GraphicSymbols = new List<IConcurrentGraphicSymbolViewModel>();
        }

        /// <inheritdoc />
        public override Bitmap Icon
        {
            // Reading returns the icon last set by either the setter or the expand/collapse
            // handler.
            get => _icon;
            set
            {
                // Setting Icon directly detaches the expand/collapse swapping, so a fixed icon is
                // not overwritten the next time the item expands or collapses.
                PropertyChanged -= SwapIconsOnExpandableChanged;
                _icon = value;
                OnPropertyChanged(nameof(Icon));
            }
        }

        /// <summary>
        /// Возвращает список графических изображений.
        /// </summary>
        public IList<IConcurrentGraphicSymbolViewModel> GraphicSymbols { get; }

        /// <summary>
        /// Задает иконки, которые необходимо отображать для развернутого или свернутого элемента.
        /// </summary>
        /// <param name="expandedIcon"></param>
        /// <param name="collapsedIcon"></param>
        /// <returns></returns>
        public GraphicSymbolTreeListBoxItem WithSwappingIcons(Bitmap expandedIcon, Bitmap collapsedIcon)
        {
            // With both icons null, the item keeps its current icon and no swapping is attached.
            if (expandedIcon == null && collapsedIcon == null)
            {
                return this;
            }

            _expandedIcon = expandedIcon;
            _collapsedIcon = collapsedIcon;
            // Setting Icon here detaches any earlier handler before it is attached again below.
            // Calling this method repeatedly therefore never subscribes the handler twice. A
            // single null icon is allowed; that state then shows no icon.
            Icon = IsExpanded ? _expandedIcon : _collapsedIcon;
            PropertyChanged += SwapIconsOnExpandableChanged;
            return this;
        }

        // Обрабатывает событие изменения флага развернутости элемента.
        private void SwapIconsOnExpandableChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only to changes of IsExpanded. It also ignores its own Icon notifications,
            // which come through the same event.
            if (e?.PropertyName != nameof(IsExpanded))
            {
                return;
            }

            // Writes the field rather than the Icon property, because the setter would detach this
            // handler.
            _icon = IsExpanded ? _expandedIcon : _collapsedIcon;
            OnPropertyChanged(nameof(Icon));
        }
    }
}
