/*
 * Holds a component type and an isDefault flag until Register hands them to the builder factory.
 * There the type is registered under itself and its implemented interfaces as one instance, and
 * LifetimeTag reports TLifetimeTag so the registration can be matched to lifetimes of that tag.
 */
using System;

namespace Eldeza.Container.Registration
{
    /// <summary>
    ///     Один экземпляр на жизненный цикл с меткой TLifetimeTag, под своим типом и под всеми реализованными интерфейсами
    /// </summary>
    public sealed class AsSelfSingletonRegistration<TLifetimeTag> : IRegistration<TLifetimeTag>
        where TLifetimeTag : ILifetimeTag
    {
        private readonly bool _isDefault;

        public AsSelfSingletonRegistration(Type componentType, bool isDefault = false)
        {
            Guard.ThrowIf.Argument.IsNull(componentType, nameof(componentType));
            ComponentType = componentType;
            _isDefault = isDefault;
        }

        public Type ComponentType { get; }

        public Type LifetimeTag => typeof(TLifetimeTag);

        public IRegistrationBuilder Register(IRegistrationBuilderFactory registrationBuilderFactory)
        {
            Guard.ThrowIf.Argument.IsNull(registrationBuilderFactory, nameof(registrationBuilderFactory));
            var builder = registrationBuilderFactory.RegisterType(ComponentType).AsSelf().AsImplementedInterfaces().SingleInstance();
            // AutoActivate is appended last, and only when isDefault was passed as true; the
            // default false returns the single-instance builder unchanged.
            return _isDefault ? builder.AutoActivate() : builder;
        }
    }
}
