using System;

namespace Prisarix.Graphic.Db
{
    /// <summary>
    /// Задаёт типы записей, к которым применяется стратегия выбора графики по умолчанию.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DbDefaultGraphicStrategyAttribute : Attribute
    {
        /// <summary>
        /// Создаёт атрибут.
        /// </summary>
        public DbDefaultGraphicStrategyAttribute(params Type[] types)
        {
            this.Types = types;
        }

        /// <summary>
        /// Типы записей
        /// </summary>
        public Type[] Types { get; }
    }
}
