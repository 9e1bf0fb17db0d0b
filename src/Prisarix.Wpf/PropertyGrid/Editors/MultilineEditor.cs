using System;

namespace Prisarix.Wpf.PropertyGrid.Editors
{
    /// <summary>
    /// Редактор многострочного текста в окне свойств: хранит строки с переводом строки системы.
    /// </summary>
    public sealed class MultilineEditor
    {
        /// <summary>
        /// Приводит переводы строк введённого текста к переводу строки системы.
        /// </summary>
        public string Normalize(string? text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            return text.Replace("\r\n", "\n").Replace('\r', '\n').Replace("\n", Environment.NewLine);
        }
    }
}
