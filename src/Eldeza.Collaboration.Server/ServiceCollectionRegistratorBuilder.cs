/*
 * Turns the container's fluent registration calls into Microsoft.Extensions.DependencyInjection
 * descriptors. The fluent methods only set flags, and nothing is added until FinishRegistration
 * runs, so every option must be set before that call. FinishRegistration registers the concrete
 * type and then forwarding entries that resolve it. The action it returns is meant to run once the
 * service provider exists.
 */
using System;
using System.Linq;
using Eldeza.Container;
using Microsoft.Extensions.DependencyInjection;

namespace Eldeza.Collaboration.Server
{
    internal sealed class ServiceCollectionRegistratorBuilder : IRegistrationBuilder
    {
        #region Fields

        private readonly Type _type;
        private readonly IServiceCollection _serviceCollection;

        private bool _asImplementedInterfaces;
        private bool _singleInstance;
        private bool _autoActivate;
        private bool _asSelf;

        #endregion Fields

        #region Constructors

        public ServiceCollectionRegistratorBuilder(Type type, IServiceCollection serviceCollection)
        {
            Guard.ThrowIf.Argument.IsNull(serviceCollection, nameof(serviceCollection));
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));

            _type = type;
            _serviceCollection = serviceCollection;
        }

        #endregion Constructors

        #region Methods

        public IRegistrationBuilder AsImplementedInterfaces()
        {
            _asImplementedInterfaces = true;
            return this;
        }

        public IRegistrationBuilder AsSelf()
        {
            _asSelf = true;
            return this;
        }

        public IRegistrationBuilder SingleInstance()
        {
            _singleInstance = true;
            return this;
        }

        public IRegistrationBuilder AutoActivate()
        {
            _autoActivate = true;
            return this;
        }

        /// <summary>
        /// Ownership and resolve handlers have no counterpart here, so these throw as soon as they
        /// are called.
        /// </summary>
        public IRegistrationBuilder ExternallyOwned() => throw new NotSupportedException();

        public IRegistrationBuilder AddResolveHandler(Type type) => throw new NotSupportedException();

        internal Action<IServiceProvider> FinishRegistration()
        {
            AddService(_type);

            if (_asImplementedInterfaces)
            {
                // Each interface forwards to the concrete registration. For example, Foo : IFoo,
                // IDisposable with SingleInstance yields entries for Foo and IFoo that return one
                // shared object. IDisposable is skipped so it is never exposed as a service. When
                // the registration is transient, each IFoo resolve creates a new Foo.
                var interfaces = _type.GetInterfaces().Except(new[] { typeof(IDisposable) });

                Guard.ThrowIf.Variable.IsNull(interfaces, nameof(interfaces));

                foreach (var iface in interfaces)
                {
                    AddService(iface, x => x.GetRequiredService(_type));
                }
            }

            if (_asSelf && !_serviceCollection.Any(d => d.ServiceType == _type))
            {
                AddService(_type, x => x.GetRequiredService(_type));
            }

            if (_autoActivate)
            {
                // Resolving the type once against the built provider constructs it at startup. The
                // result is discarded, so a transient instance made this way is not kept.
                return provider =>
                {
                    Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));
                    provider.GetService(_type);
                };
            }

            // Without AutoActivate the finisher does nothing, so callers can run every finisher
            // unconditionally.
            return _ => { };
        }

        private void AddService(Type serviceType)
        {
            if (_singleInstance)
            {
                _serviceCollection.AddSingleton(serviceType);
            }
            else
            {
                _serviceCollection.AddTransient(serviceType);
            }
        }

        private void AddService(Type serviceType, Func<IServiceProvider, object> creator)
        {
            if (_singleInstance)
            {
                _serviceCollection.AddSingleton(serviceType, creator);
            }
            else
            {
                _serviceCollection.AddTransient(serviceType, creator);
            }
        }
        #endregion Methods
    }
}
