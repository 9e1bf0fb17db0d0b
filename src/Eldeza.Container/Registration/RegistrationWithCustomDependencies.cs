/*
 * Keeps a component type, a collection of ready-made dependency instances and an isDefault flag.
 * Register passes the type and the collection to RegisterTypeWithCustomDependencies, exposes the
 * result under its implemented interfaces as a single instance, and adds AutoActivate only when
 * isDefault is true.
 */
using System;
using System.Collections.Generic;

namespace Eldeza.Container.Registration
{
    /// <summary>
    ///     Один экземпляр на жизненный цикл с меткой TLifetimeTag, в конструктор которого переданы
    ///     заданные зависимости. Компонент по умолчанию (isDefault) создаётся сразу при создании цикла
    /// </summary>
    public sealed class RegistrationWithCustomDependencies<TLifetimeTag> : IRegistration<TLifetimeTag>
        where TLifetimeTag : ILifetimeTag
    {
        private readonly IReadOnlyCollection<ICustomDependency> _dependencies;
        private readonly bool _isDefault;

        public RegistrationWithCustomDependencies(Type componentType, IReadOnlyCollection<ICustomDependency> dependencies, bool isDefault = false)
        {
            Guard.ThrowIf.Argument.IsNull(componentType, nameof(componentType));
            Guard.ThrowIf.Argument.IsNull(dependencies, nameof(dependencies));
            ComponentType = componentType;
            // The collection is stored as the same reference the caller passed, with no copy made
            // here, and is read only when Register runs.
            _dependencies = dependencies;
            _isDefault = isDefault;
        }

        public Type ComponentType { get; }

        public Type LifetimeTag => typeof(TLifetimeTag);

        public IRegistrationBuilder Register(IRegistrationBuilderFactory registrationBuilderFactory)
        {
            Guard.ThrowIf.Argument.IsNull(registrationBuilderFactory, nameof(registrationBuilderFactory));
            var builder = registrationBuilderFactory
                .RegisterTypeWithCustomDependencies(ComponentType, _dependencies)
                .AsImplementedInterfaces()
                .SingleInstance();
            // isDefault true appends AutoActivate, which by its interface comment creates the
            // instance when the lifetime is built. False returns the builder without it.
            return _isDefault ? builder.AutoActivate() : builder;
        }
    }
}
