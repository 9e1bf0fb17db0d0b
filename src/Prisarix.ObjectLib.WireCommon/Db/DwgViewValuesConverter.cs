using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Prisarix.ObjectLib.WireCommon.Db
{
    /// <summary>
    /// Предлагает в окне свойств имена видов (блоков) из файла DWG, заданного другим полем записи.
    /// Имена блоков файла читает САПР (<see cref="BlockNamesReader"/>); без неё предлагается только
    /// текущее значение.
    /// </summary>
    public abstract class DwgViewValuesConverter : StringConverter
    {
        /// <summary>
        /// Создаёт конвертер, берущий имя файла из поля <paramref name="fileProperty"/> записи.
        /// </summary>
        protected DwgViewValuesConverter(string fileProperty)
        {
            this._fileProperty = fileProperty;
        }

        /// <summary>
        /// Чтение имён блоков файла DWG (задаётся САПР)
        /// </summary>
        public static Func<string, IReadOnlyList<string>>? BlockNamesReader { get; set; }

        /// <inheritdoc />
        public override bool GetStandardValuesSupported(ITypeDescriptorContext? context) => true;

        /// <inheritdoc />
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext? context)
        {
            object? owner = context?.Instance;
            string? file = owner?.GetType().GetProperty(this._fileProperty)?.GetValue(owner) as string;
            var names = new List<string>();
            if (!string.IsNullOrEmpty(file) && BlockNamesReader is { } reader)
            {
                names.AddRange(reader(file));
            }
            if (context?.PropertyDescriptor?.GetValue(owner) is string current && current.Length > 0 && !names.Contains(current))
            {
                names.Insert(0, current);
            }
            return new StandardValuesCollection(names.Distinct().ToList());
        }

        private readonly string _fileProperty;
    }
}
