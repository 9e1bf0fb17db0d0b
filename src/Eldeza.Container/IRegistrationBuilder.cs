using System;

namespace Eldeza.Container
{
    /// <summary>
    ///     Настраивает одну регистрацию типа в контейнере
    /// </summary>
    public interface IRegistrationBuilder
    {
        /// <summary>
        ///     Регистрирует тип под всеми реализованными им интерфейсами
        /// </summary>
        IRegistrationBuilder AsImplementedInterfaces();

        /// <summary>
        ///     Регистрирует тип под ним самим
        /// </summary>
        IRegistrationBuilder AsSelf();

        /// <summary>
        ///     Один экземпляр на область жизни
        /// </summary>
        IRegistrationBuilder SingleInstance();

        /// <summary>
        ///     Создаёт экземпляр сразу при построении области жизни
        /// </summary>
        IRegistrationBuilder AutoActivate();

        /// <summary>
        ///     Контейнер не освобождает экземпляр
        /// </summary>
        IRegistrationBuilder ExternallyOwned();

        /// <summary>
        ///     Добавляет обработчик разрешения для типа компонента
        /// </summary>
        /// <param name="type">тип компонента</param>
        IRegistrationBuilder AddResolveHandler(Type type);
    }
}
