using System;

namespace Eldeza.Container
{
    /// <summary>
    ///     Реакция на разрешение компонентов типа <typeparamref name="TComponent"/> из контейнера
    /// </summary>
    /// <typeparam name="TComponent">тип компонента</typeparam>
    public interface IResolveReactor<in TComponent>
    {
        /// <summary>
        ///     Вызывается перед созданием компонента
        /// </summary>
        /// <param name="context">контекст создания</param>
        /// <param name="componentType">тип создаваемого компонента</param>
        void OnPreparing(IComponentContext context, Type componentType);

        /// <summary>
        ///     Вызывается для созданного компонента, до его выдачи
        /// </summary>
        /// <param name="context">контекст создания</param>
        /// <param name="lifetime">область жизни, в которой создан компонент</param>
        /// <param name="instance">компонент</param>
        void OnResolving(IComponentContext context, ILifetime lifetime, TComponent instance);
    }
}
