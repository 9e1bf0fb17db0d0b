using System;

namespace Eldeza.Container
{
    /// <summary>
    ///     Реакция на разрешение компонентов некоторого типа: вызывается перед созданием экземпляра и
    ///     после него
    /// </summary>
    public interface IResolveReactor
    {
        /// <summary>
        ///     Реагирует ли на компоненты этого типа
        /// </summary>
        bool ReactsTo(Type componentType);

        void OnPreparing(IComponentContext context, Type componentType);

        void OnResolving(IComponentContext context, ILifetime lifetime, object instance);
    }
}
