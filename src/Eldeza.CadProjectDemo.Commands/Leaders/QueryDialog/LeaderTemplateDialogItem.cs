using Eldeza.ModelsRepository.DataProvider;
using System;
using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Editor.Basic.Events.Leaders;
using NaturalSort.Extension;

namespace Eldeza.CadProjectDemo.Commands.Leaders.QueryDialog
{
    /// <summary>
    /// Соответствует записи списка, по которому пользователь выбирает <see cref="Prisarix.BIM.LeaderTemplate"/> 
    /// </summary>
    public sealed record LeaderTemplateDialogItem(string Name, ViewId Id, bool InUse, ConstantList<InstanceMatchingLeaderTemplate> Instances) : IAddingLeaderByTemplateDialogItem;

    /// <summary>
    /// Компоратор, сравнивающий нечеткие имена шаблонов выноски, т.е., содержащие имена файлов
    /// (с числами, "Текст_2.cnw" должен стоять выше "Текст_10.cnw")
    /// </summary>
    internal sealed class LeaderTemplateDialogItemComparer : IComparer<LeaderTemplateDialogItem>
    {
        /// <summary>
        /// With numbers compared by value, "Текст_2.cnw" sorts before "Текст_10.cnw"; letter case
        /// is ignored.
        /// </summary>
        private readonly NaturalSortComparer _stringWithNumbersComparer = new(StringComparison.OrdinalIgnoreCase);
        /// <summary>
        /// Гарантирует для списка шаблонов выносок, что шаблоны доступные для добавления выноски на данный вид, 
        /// расположены выше чем те, которые уже используются на этом виде
        /// </summary>
        public int Compare(LeaderTemplateDialogItem x, LeaderTemplateDialogItem y)
        {
            if (ReferenceEquals(x, y))
            {
                return 0;
            }
            // Null sorts before any instance.
            if (y is null)
            {
                return 1;
            }
            if (x is null)
            {
                return -1;
            }

            // false sorts before true, so templates that are free on this view come first, for
            // example (false, "B") comes before (true, "A").
            var result = x.InUse.CompareTo(y.InUse);
            if (result != 0) 
            {
                return result;
            }

            return _stringWithNumbersComparer.Compare(x.Name, y.Name);
        }

    }
}
