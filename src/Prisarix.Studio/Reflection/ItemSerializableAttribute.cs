using System;

namespace Prisarix.Studio.Reflection
{
    /// <summary>
    /// Помечает класс, сохраняемый сериализатором элементов.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ItemSerializableAttribute : Attribute
    {
        /// <summary>
        /// Имя элемента при сохранении; по умолчанию — имя класса
        /// </summary>
        public string? Name { get; set; }
    }
}
