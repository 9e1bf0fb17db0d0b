using System.Reflection;
using System.Xml.Linq;

namespace Prisarix.Studio.Reflection.ItemSerializer
{
    /// <summary>
    /// Сохраняет в файл XML и читает обратно элементы, помеченные <see cref="ItemSerializableAttribute"/>,
    /// по свойствам с <see cref="ItemPropertySerializableAttribute"/>.
    /// </summary>
    public static class Serializer
    {
        /// <summary>
        /// Читает элемент из файла.
        /// </summary>
        public static object? Load(string path)
        {
            XElement root = XElement.Load(path);
            return Xml.Read(root);
        }

        /// <summary>
        /// Сохраняет элемент в файл; имя корневого элемента — имя из атрибута или имя класса.
        /// </summary>
        public static void Save(object item, string path)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            string name = item.GetType().GetCustomAttribute<ItemSerializableAttribute>()?.Name ?? item.GetType().Name;
            Xml.Write(name, item).Save(path);
        }

        private static readonly XmlPropertySerializer Xml = new(p => p.GetCustomAttribute<ItemPropertySerializableAttribute>() is not null);
    }
}
