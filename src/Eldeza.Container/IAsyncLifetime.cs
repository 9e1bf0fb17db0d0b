using System;
using System.Threading.Tasks;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Container
{
    /// <summary>
    ///     Область жизни контейнера с асинхронным освобождением
    /// </summary>
    public interface IAsyncLifetime : ILifetime
    {
        /// <summary>
        ///     Создаёт вложенную область жизни
        /// </summary>
        IAsyncNestedLifetime CreateAsyncLifetime();

        /// <summary>
        ///     Создаёт вложенную область жизни с дополнительными регистрациями
        /// </summary>
        ValueTask<IAsyncNestedLifetime> CreateAsyncLifetime(ConstantList<IRegistration> additionalRegistrations);

        /// <summary>
        ///     Создаёт вложенную область жизни с меткой
        /// </summary>
        ValueTask<IAsyncNestedLifetime> CreateAsyncLifetime<TLifetimeTag>() where TLifetimeTag : INamedLifetimeTag;

        /// <summary>
        ///     Создаёт вложенную область жизни с меткой и дополнительными регистрациями
        /// </summary>
        ValueTask<IAsyncNestedLifetime> CreateAsyncLifetime<TLifetimeTag>(
            ConstantList<IRegistration> additionalRegistrations) where TLifetimeTag : INamedLifetimeTag;

        /// <summary>
        ///     Действие, выполняемое перед освобождением области
        /// </summary>
        void AddBeforeDisposeAction(Func<Task> func);

        /// <summary>
        ///     Действие, выполняемое перед освобождением области
        /// </summary>
        void AddBeforeDisposeAction(Func<ValueTask> func);

        /// <summary>
        ///     Действие, выполняемое при освобождении области
        /// </summary>
        void AddDisposeAction(Func<Task> func);

        /// <summary>
        ///     Действие, выполняемое при освобождении области
        /// </summary>
        void AddDisposeAction(Func<ValueTask> func);
    }
}
