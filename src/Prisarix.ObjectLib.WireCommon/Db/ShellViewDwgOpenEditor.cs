using System;
using System.IO;

namespace Prisarix.ObjectLib.WireCommon.Db
{
    /// <summary>
    /// Редактор поля с файлом видов (DWG) корпуса: принимает имя файла DWG, лежащего в каталоге видов.
    /// </summary>
    public sealed class ShellViewDwgOpenEditor
    {
        /// <summary>
        /// Имя выбранного файла для поля или null, если файл не DWG или его нет в каталоге видов.
        /// </summary>
        public string? Choose(string viewsFolder, string path)
        {
            Guard.ThrowIf.Argument.IsNull(viewsFolder, nameof(viewsFolder));
            Guard.ThrowIf.Argument.IsNull(path, nameof(path));
            if (!string.Equals(Path.GetExtension(path), ".dwg", StringComparison.OrdinalIgnoreCase)
                || !File.Exists(Path.Combine(viewsFolder, Path.GetFileName(path))))
            {
                return null;
            }
            return Path.GetFileName(path);
        }
    }
}
