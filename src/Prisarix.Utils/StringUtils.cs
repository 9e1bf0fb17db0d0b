using System;
using System.Linq;

namespace Prisarix.Utils
{
    /// <summary>
    /// Операции со строками путей категорий дерева базы.
    /// </summary>
    public static class StringUtils
    {
        /// <summary>
        /// Соединяет уровни категории обратной косой чертой, пропуская пустые уровни:
        /// «A» и «B» дают «A\B», «A» и пустая строка — «A».
        /// </summary>
        public static string CombineCategory(params string?[] levels)
        {
            Guard.ThrowIf.Argument.IsNull(levels, nameof(levels));
            return string.Join("\\", levels.Where(l => !string.IsNullOrEmpty(l)));
        }
    }
}
