using System;

namespace Eldeza.Container
{
    /// <summary>
    ///     Основа реакции на разрешение компонентов типа <typeparamref name="TComponent"/>;
    ///     наследник регистрируется атрибутом ResolveReactor
    /// </summary>
    /// <typeparam name="TComponent">тип компонента</typeparam>
    public abstract class ResolveReactor<TComponent> : IResolveReactor<TComponent>
    {
        /// <inheritdoc />
        public abstract void OnPreparing(IComponentContext context, Type componentType);

        /// <inheritdoc />
        public abstract void OnResolving(IComponentContext context, ILifetime lifetime, TComponent instance);
    }
}
