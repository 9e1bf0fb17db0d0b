/*
 * Base view model for the selection dialog. It holds a list that must be sorted with free items
 * before in-use ones. The first item is preselected only when it is free. A click command sets the
 * selection and raises ItemSelected so that the window can close.
 */
using Microsoft.Expression.Interactivity.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Prisarix.Common.Guard;

namespace Eldeza.CadProjectDemo.Commands.Leaders.QueryDialog
{
    public abstract class AddingLeaderByTemplateQueryDialogViewModel<TItem> : IAddingLeaderByTemplateQueryDialogViewModel where TItem : class, IAddingLeaderByTemplateDialogItem
    {
        public abstract string WindowTitle { get; }
        public abstract string AllAreInUseText { get; }
        protected AddingLeaderByTemplateQueryDialogViewModel(List<TItem> sortedItemList) 
        {
            Guard.ThrowIf.Argument.IsNull(sortedItemList, nameof(sortedItemList));
            this.ItemClickedCommand = new ActionCommand(OnMouseClicked);
            _typedItems = sortedItemList;

            // The list needs at least one item. Because free items come first, [free B, used A]
            // preselects B, while [used A, used C] selects nothing.
            TypedSelectedItem = !sortedItemList[0].InUse ? sortedItemList[0] : null;
            this.IsEveryItemInUse = Items.All(static (IAddingLeaderByTemplateDialogItem item) => { return item.InUse; });
        }
        public ICommand ItemClickedCommand { get; }
        public bool IsEveryItemInUse { get; }
        
        public event Action? ItemSelected;

        public TItem? TypedSelectedItem { get; private set; }

        private readonly IReadOnlyList<TItem> _typedItems;

        public IReadOnlyList<IAddingLeaderByTemplateDialogItem> Items => this._typedItems;

        public IAddingLeaderByTemplateDialogItem? SelectedItem 
        {
            get => this.TypedSelectedItem;
            set 
            {
               // A value that is not a TItem, including null, clears the selection.
               this.TypedSelectedItem = value as TItem;
            } 
        }
        private void OnMouseClicked(object? args)
        {
            // Arguments of any other type are ignored and raise nothing.
            if (args is IAddingLeaderByTemplateDialogItem item)
            {
                SelectedItem = item;
                ItemSelected?.Invoke();
            }
        }
    }
}
