using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Data
{
    /// <summary>
    /// Импорт перечня схем DWG из ячейки Excel: имена файлов через точку с запятой.
    /// </summary>
    public sealed class DwgFilesImportStrategy
    {
        /// <summary>
        /// Строки перечня по тексту ячейки; пустые имена пропускаются.
        /// </summary>
        public List<DbDwgFiles> Import(string? cellText)
        {
            if (string.IsNullOrWhiteSpace(cellText))
            {
                return new List<DbDwgFiles>();
            }
            return cellText.Split(';', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries)
                .Select(name => new DbDwgFiles { FileName = name })
                .ToList();
        }
    }
}
