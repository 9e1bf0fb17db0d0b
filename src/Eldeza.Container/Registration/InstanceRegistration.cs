/*
 * Wraps an already built object and hands it to RegisterInstance under its implemented interfaces,
 * marked ExternallyOwned.
 */
using System;

namespace Eldeza.Container.Registration
{
    /// <summary>
    ///     Готовый экземпляр под всеми реализованными интерфейсами; его освобождает тот, кто его создал
    /// </summary>
    public sealed class InstanceRegistration<TLifetimeTag> : IRegistration<TLifetimeTag>
        where TLifetimeTag : ILifetimeTag
    {
        private readonly object _instance;

        public InstanceRegistration(object instance)
        {
            Guard.ThrowIf.Argument.IsNull(instance, nameof(instance));
            _instance = instance;
        }

        /// <summary>
        /// This is read from the object's runtime type on each access, not from a declared type.
        /// For example, a List&lt;int&gt; passed in as object reports typeof(List&lt;int&gt;).
        /// </summary>
        public Type ComponentType => _instance.GetType();

        public Type LifetimeTag => typeof(TLifetimeTag);

        public IRegistrationBuilder Register(IRegistrationBuilderFactory registrationBuilderFactory)
        {
            Guard.ThrowIf.Argument.IsNull(registrationBuilderFactory, nameof(registrationBuilderFactory));
            return registrationBuilderFactory.RegisterInstance(_instance).AsImplementedInterfaces().ExternallyOwned();
        }
    }
}
