/*
 * Builds the same chain as GenericPerRequestRegistration, with SingleInstance appended:
 * RegisterGenericType on the stored open type, then its implemented interfaces. There is no
 * isDefault flag, so unlike SingletonRegistration this registration never adds AutoActivate.
 */
using System;

namespace Eldeza.Container.Registration
{
    /// <summary>
    ///     Открытый обобщённый тип: один экземпляр каждого закрытого типа на жизненный цикл с меткой TLifetimeTag
    /// </summary>
    public sealed class GenericSingletonRegistration<TLifetimeTag> : IRegistration<TLifetimeTag>
        where TLifetimeTag : ILifetimeTag
    {
        public GenericSingletonRegistration(Type componentType)
        {
            Guard.ThrowIf.Argument.IsNull(componentType, nameof(componentType));
            ComponentType = componentType;
        }

        public Type ComponentType { get; }

        public Type LifetimeTag => typeof(TLifetimeTag);

        public IRegistrationBuilder Register(IRegistrationBuilderFactory registrationBuilderFactory)
        {
            Guard.ThrowIf.Argument.IsNull(registrationBuilderFactory, nameof(registrationBuilderFactory));
            return registrationBuilderFactory.RegisterGenericType(ComponentType).AsImplementedInterfaces().SingleInstance();
        }
    }
}
