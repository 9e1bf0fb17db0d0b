using System;
using System.Collections.Generic;

namespace Eldeza.Container
{
    /// <summary>
    ///     Начинает регистрации в контейнере
    /// </summary>
    public interface IRegistrationBuilderFactory
    {
        /// <summary>
        ///     Регистрирует тип
        /// </summary>
        IRegistrationBuilder RegisterType(Type type);

        /// <summary>
        ///     Регистрирует тип
        /// </summary>
        IRegistrationBuilder RegisterType<TType>();

        /// <summary>
        ///     Регистрирует открытый обобщённый тип
        /// </summary>
        IRegistrationBuilder RegisterGenericType(Type type);

        /// <summary>
        ///     Регистрирует тип, часть зависимостей которого передаётся готовыми экземплярами
        /// </summary>
        IRegistrationBuilder RegisterTypeWithCustomDependencies(
            Type type,
            IReadOnlyCollection<ICustomDependency> dependencies);

        /// <summary>
        ///     Регистрирует готовый экземпляр
        /// </summary>
        IRegistrationBuilder RegisterInstance(object instance);
    }
}
