using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Prisarix.Studio.Tree
{
    /// <summary>
    /// Строка дерева: элемент, показанный в дереве, его раскрытие и строки его дочерних элементов.
    /// </summary>
    public sealed class ItemViewModel : INotifyPropertyChanged
    {
        private bool _isExpanded;
        private IReadOnlyList<ItemViewModel>? _children;

        /// <summary>
        /// Создаёт строку дерева для элемента; строка свёрнута.
        /// </summary>
        public ItemViewModel(IItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            this.Item = item;
        }

        /// <summary>
        /// Элемент, показанный в строке
        /// </summary>
        public IItem Item { get; }

        /// <summary>
        /// Раскрыта ли строка в дереве
        /// </summary>
        public bool IsExpanded
        {
            get => this._isExpanded;
            set
            {
                if (this._isExpanded == value)
                {
                    return;
                }
                this._isExpanded = value;
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.IsExpanded)));
            }
        }

        /// <summary>
        /// Строки дочерних элементов, по порядку; у элемента без дочерних — нет.
        /// Создаются один раз, так что раскрытие дочерней строки сохраняется.
        /// </summary>
        public IReadOnlyList<ItemViewModel> Children => this._children ??=
            (this.Item as IItemComposite)?.Children.Select(child => new ItemViewModel(child)).ToList()
            ?? new List<ItemViewModel>();

        /// <inheritdoc />
        public event PropertyChangedEventHandler? PropertyChanged;
    }
}
