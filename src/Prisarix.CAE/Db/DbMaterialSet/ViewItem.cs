using System;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.Db.DbMaterialSet
{
    /// <summary>
    /// Строка вида набора, показывающая элемент набора.
    /// </summary>
    public class ViewItem : Item
    {
        /// <summary>
        /// Создаёт строку для элемента набора.
        /// </summary>
        public ViewItem(IItem shown)
        {
            Guard.ThrowIf.Argument.IsNull(shown, nameof(shown));
            this.Shown = shown;
        }

        /// <summary>
        /// Показываемый элемент
        /// </summary>
        public IItem Shown { get; }

        /// <inheritdoc />
        public override string Text
        {
            get => this.Shown.Text;
            set => base.Text = value;
        }
    }
}
