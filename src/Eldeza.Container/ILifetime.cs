using System;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Container
{
    /// <summary>
    ///     Область жизни контейнера
    /// </summary>
    public interface ILifetime
    {
        /// <summary>
        ///     Создаёт вложенную область жизни
        /// </summary>
        INestedLifetime CreateLifetime();

        /// <summary>
        ///     Создаёт вложенную область жизни с дополнительными регистрациями
        /// </summary>
        INestedLifetime CreateLifetime(ConstantList<IRegistration> additionalRegistrations);

        /// <summary>
        ///     Создаёт вложенную область жизни с меткой
        /// </summary>
        INestedLifetime CreateLifetime<TLifetimeTag>() where TLifetimeTag : INamedLifetimeTag;

        /// <summary>
        ///     Создаёт вложенную область жизни с меткой и дополнительными регистрациями
        /// </summary>
        INestedLifetime CreateLifetime<TLifetimeTag>(ConstantList<IRegistration> additionalRegistrations)
            where TLifetimeTag : INamedLifetimeTag;

        /// <summary>
        ///     Действие, выполняемое перед освобождением области
        /// </summary>
        void AddBeforeDisposeAction(Action action);

        /// <summary>
        ///     Действие, выполняемое при освобождении области
        /// </summary>
        void AddDisposeAction(Action action);

        /// <summary>
        ///     Область освобождается
        /// </summary>
        bool IsDisposing { get; }
    }
}
