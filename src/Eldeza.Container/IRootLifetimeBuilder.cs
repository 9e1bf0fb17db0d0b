using System.Collections.Generic;

namespace Eldeza.Container
{
    /// <summary>
    ///     Собирает корневой жизненный цикл приложения: его регистрации и перехват вызовов
    /// </summary>
    public interface IRootLifetimeBuilder
    {
        /// <summary>
        ///     Добавляет регистрации; каждая действует в жизненных циклах своей метки
        /// </summary>
        IRootLifetimeBuilder WithRegistrations(IReadOnlyList<IRegistration> registrations);

        /// <summary>
        ///     Включает логирование вызовов компонентов, кроме компонентов из названных сборок
        /// </summary>
        IRootLifetimeBuilder WithLoggingInterception(IReadOnlyList<string> assemblyInterceptionExceptions);

        IRootLifetimeManager Build();
    }
}
