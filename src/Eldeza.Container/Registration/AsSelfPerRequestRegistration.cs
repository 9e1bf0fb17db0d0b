using System;

namespace Eldeza.Container.Registration
{
    /// <summary>
    ///     Новый экземпляр на каждый запрос в жизненном цикле с меткой TLifetimeTag, под своим типом и под всеми реализованными интерфейсами
    /// </summary>
    public sealed class AsSelfPerRequestRegistration<TLifetimeTag> : IRegistration<TLifetimeTag>
        where TLifetimeTag : ILifetimeTag
    {
        public AsSelfPerRequestRegistration(Type componentType)
        {
            Guard.ThrowIf.Argument.IsNull(componentType, nameof(componentType));
            ComponentType = componentType;
        }

        public Type ComponentType { get; }

        public Type LifetimeTag => typeof(TLifetimeTag);

        public IRegistrationBuilder Register(IRegistrationBuilderFactory registrationBuilderFactory)
        {
            Guard.ThrowIf.Argument.IsNull(registrationBuilderFactory, nameof(registrationBuilderFactory));
            return registrationBuilderFactory.RegisterType(ComponentType).AsSelf().AsImplementedInterfaces();
        }
    }
}
