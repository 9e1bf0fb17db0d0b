using System;

namespace Eldeza.Container
{
    /// <summary>
    ///     Зависимость, подставляемая в конструктор регистрируемого типа вместо разрешения из контейнера
    /// </summary>
    public interface ICustomDependency
    {
        /// <summary>
        ///     Интерфейс, под которым зависимость передаётся в конструктор
        /// </summary>
        Type ImplementedInterface { get; }

        /// <summary>
        ///     Экземпляр зависимости
        /// </summary>
        object Instance { get; }
    }
}
