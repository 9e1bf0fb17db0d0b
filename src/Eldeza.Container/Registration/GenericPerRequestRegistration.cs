/*
 * Passes an open generic component type to RegisterGenericType and exposes it only under its
 * implemented interfaces, with no SingleInstance in the chain; LifetimeTag is just the type
 * parameter TLifetimeTag.
 */
using System;

namespace Eldeza.Container.Registration
{
    /// <summary>
    ///     Открытый обобщённый тип: новый экземпляр на каждый запрос в жизненном цикле с меткой TLifetimeTag
    /// </summary>
    public sealed class GenericPerRequestRegistration<TLifetimeTag> : IRegistration<TLifetimeTag>
        where TLifetimeTag : ILifetimeTag
    {
        public GenericPerRequestRegistration(Type componentType)
        {
            Guard.ThrowIf.Argument.IsNull(componentType, nameof(componentType));
            ComponentType = componentType;
        }

        public Type ComponentType { get; }

        public Type LifetimeTag => typeof(TLifetimeTag);

        public IRegistrationBuilder Register(IRegistrationBuilderFactory registrationBuilderFactory)
        {
            Guard.ThrowIf.Argument.IsNull(registrationBuilderFactory, nameof(registrationBuilderFactory));
            // Unlike AsSelfPerRequestRegistration, there is no AsSelf here, so the open type is
            // not registered under itself.
            return registrationBuilderFactory.RegisterGenericType(ComponentType).AsImplementedInterfaces();
        }
    }
}
