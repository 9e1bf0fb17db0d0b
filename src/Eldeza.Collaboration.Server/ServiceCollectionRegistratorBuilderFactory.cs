/*
 * Hands out a fresh registration builder for each type, and all builders write into the one
 * service collection given at construction. Only plain type registration is supported; generic,
 * custom-dependency and instance registrations throw NotSupportedException. The builders are
 * always ServiceCollectionRegistratorBuilder, which Startup relies on when it casts them to call
 * FinishRegistration.
 */
using System;
using System.Collections.Generic;
using Eldeza.Container;
using Microsoft.Extensions.DependencyInjection;

namespace Eldeza.Collaboration.Server
{
    internal sealed class ServiceCollectionRegistratorBuilderFactory : IRegistrationBuilderFactory
    {
        #region Constructors

        public ServiceCollectionRegistratorBuilderFactory(IServiceCollection serviceCollection)
        {
            Guard.ThrowIf.Argument.IsNull(serviceCollection, nameof(serviceCollection));

            _serviceCollection = serviceCollection;
        }

        #endregion Constructors

        #region Methods
        #region Implementation of IRegistrationBuilderFactory

        public IRegistrationBuilder RegisterType(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));

            // Each call yields an independent builder. Finishing two builders for the same type
            // adds duplicate descriptors.
            return new ServiceCollectionRegistratorBuilder(type, _serviceCollection);
        }

        public IRegistrationBuilder RegisterType<TType>() => RegisterType(typeof(TType));

        public IRegistrationBuilder RegisterGenericType(Type type) => throw new NotSupportedException();

        public IRegistrationBuilder RegisterTypeWithCustomDependencies(
            Type type,
            IReadOnlyCollection<ICustomDependency> dependencies)
            => throw new NotSupportedException();

        public IRegistrationBuilder RegisterInstance(object instance) => throw new NotSupportedException();

        #endregion Implementation of IRegistrationBuilderFactory
        #endregion Methods
        #region Fields

        private readonly IServiceCollection _serviceCollection;

        #endregion Fields
    }
}
