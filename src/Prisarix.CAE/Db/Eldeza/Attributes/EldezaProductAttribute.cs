using System;

namespace Prisarix.CAE.Db.Eldeza.Attributes
{
    /// <summary>
    /// Задаёт, кто публикует запись как изделие Eldeza.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class EldezaProductAttribute : Attribute
    {
        /// <summary>
        /// Создаёт атрибут.
        /// </summary>
        public EldezaProductAttribute(Type publisherType)
        {
            this.PublisherType = publisherType;
        }

        /// <summary>
        /// Тип публикатора изделия
        /// </summary>
        public Type PublisherType { get; }
    }
}
