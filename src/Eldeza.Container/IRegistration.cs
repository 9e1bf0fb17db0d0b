using System;

namespace Eldeza.Container
{
    /// <summary>
    ///     Регистрация компонента: знает свой тип и записывает себя в контейнер
    /// </summary>
    public interface IRegistration
    {
        /// <summary>
        ///     Тип регистрируемого компонента
        /// </summary>
        Type ComponentType { get; }

        /// <summary>
        ///     Метка жизненного цикла, в области которого регистрация действует
        /// </summary>
        Type LifetimeTag { get; }

        /// <summary>
        ///     Записывает регистрацию через фабрику построителей
        /// </summary>
        /// <param name="registrationBuilderFactory">фабрика построителей регистраций</param>
        /// <returns>построитель сделанной регистрации</returns>
        IRegistrationBuilder Register(IRegistrationBuilderFactory registrationBuilderFactory);
    }
}
