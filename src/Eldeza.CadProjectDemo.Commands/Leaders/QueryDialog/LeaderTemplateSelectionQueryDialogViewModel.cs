/*
 * Concrete selection dialog for choosing between leader templates. It supplies the window title
 * and the all-in-use text from localized resources.
 */
using Eldeza.CadProjectDemo.Commands.Resources;
using Prisarix.Common.Guard;
using System.Collections.Generic;

namespace Eldeza.CadProjectDemo.Commands.Leaders.QueryDialog
{
    /// <summary>
    /// Отображается, когда на выбор пользователя двумя и более шаблонами выносок 
    /// </summary>
    internal sealed class LeaderTemplateSelectionQueryDialogViewModel : AddingLeaderByTemplateQueryDialogViewModel<LeaderTemplateDialogItem>
    {
        /// <summary>
        /// The list must hold at least one entry and be sorted free-first, which is the order
        /// LeaderTemplateDialogItemComparer produces.
        /// </summary>
        public LeaderTemplateSelectionQueryDialogViewModel(List<LeaderTemplateDialogItem> sortedItemList)
            : base(sortedItemList) 
        {
            Guard.ThrowIf.Argument.IsNull(sortedItemList, nameof(sortedItemList));
        }

        public override string WindowTitle => Strings.SelectLeaderTemplateDialogTitle;
        public override string AllAreInUseText => Strings.AllLeaderTemplatesAreInUse;
    }
}
