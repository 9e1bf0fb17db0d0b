using System.Reflection;
using System.Xml.Linq;
using Prisarix.Studio.Attributes;

namespace Prisarix.Studio
{
    /// <summary>
    /// Сохраняет в файл XML и читает обратно объект по свойствам, помеченным <see cref="SerializeAttribute"/>.
    /// </summary>
    /// <typeparam name="T">Тип объекта</typeparam>
    public sealed class Serializer<T> where T : class
    {
        /// <summary>
        /// Читает объект из файла.
        /// </summary>
        public T Deserialize(string path)
        {
            XElement root = XElement.Load(path);
            return (T)Xml.Read(root, typeof(T))!;
        }

        /// <summary>
        /// Сохраняет объект в файл.
        /// </summary>
        public void Serialize(T obj, string path)
        {
            Xml.Write(typeof(T).Name, obj).Save(path);
        }

        private static readonly XmlPropertySerializer Xml = new(p => p.GetCustomAttribute<SerializeAttribute>() is not null);
    }
}
