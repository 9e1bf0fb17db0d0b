using System;

namespace Eldeza.Container.Registration
{
    /// <summary>
    ///     Один экземпляр на жизненный цикл с меткой TLifetimeTag, под всеми реализованными интерфейсами. Компонент по умолчанию (isDefault) создаётся сразу при создании цикла
    /// </summary>
    public sealed class SingletonRegistration<TLifetimeTag> : IRegistration<TLifetimeTag>
        where TLifetimeTag : ILifetimeTag
    {
        private readonly bool _isDefault;

        public SingletonRegistration(Type componentType, bool isDefault = false)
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
            var builder = registrationBuilderFactory.RegisterType(ComponentType).AsImplementedInterfaces().SingleInstance();
            return _isDefault ? builder.AutoActivate() : builder;
        }
    }
}
