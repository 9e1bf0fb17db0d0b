/*
 * Base for reactors limited to components assignable to TService. The explicit
 * IResolveReactor.OnResolving casts the untyped instance and forwards it to the typed abstract
 * overload that subclasses implement.
 */
using System;

namespace Eldeza.Container
{
    /// <summary>
    ///     Реакция на разрешение компонентов, приводимых к TService
    /// </summary>
    public abstract class ResolveReactor<TService> : IResolveReactor
    {
        public bool ReactsTo(Type componentType)
        {
            Guard.ThrowIf.Argument.IsNull(componentType, nameof(componentType));
            return typeof(TService).IsAssignableFrom(componentType);
        }

        public abstract void OnPreparing(IComponentContext context, Type componentType);

        public abstract void OnResolving(IComponentContext context, ILifetime lifetime, TService instance);

        void IResolveReactor.OnResolving(IComponentContext context, ILifetime lifetime, object instance)
        {
            Guard.ThrowIf.Argument.IsNull(instance, nameof(instance));
            // An instance that is not a TService makes this cast throw InvalidCastException.
            OnResolving(context, lifetime, (TService)instance);
        }
    }
}
