/*
 * Checks ServiceCollectionRegistratorBuilderFactory, which takes container-style registrations
 * (RegisterType, AsSelf, AsImplementedInterfaces, SingleInstance, AutoActivate) and writes them
 * into an IServiceCollection. Every test follows the same order: register, call
 * FinishRegistration, then BuildServiceProvider. For auto-activation, the test then calls the
 * delegate that FinishRegistration returned, passing the built provider. Forms the builder does
 * not support throw NotSupportedException at the registration call itself.
 */
using System;
using System.Threading;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Eldeza.Collaboration.Server.Tests
{
    /// <summary>
    /// How the start turns a container registration into ASP.NET Core services.
    /// </summary>
    public sealed class ServiceCollectionRegistratorBuilderTests
    {
        /// <summary>
        /// Two marker interfaces, so a shared singleton can be checked through more than one
        /// service type.
        /// </summary>
        public interface IFirst
        {
        }

        public interface ISecond
        {
        }

        /// <summary>
        /// Implements IDisposable so the tests can show that this interface is left out of
        /// AsImplementedInterfaces.
        /// </summary>
        public sealed class Component : IFirst, ISecond, IDisposable
        {
            /// <summary>
            /// Static count of constructions across all instances and tests, read with
            /// Volatile.Read so AutoActivate can be checked by difference.
            /// </summary>
            private static int _created;

            public Component() => Interlocked.Increment(ref _created);

            public static int Created => Volatile.Read(ref _created);

            public bool IsDisposed { get; private set; }

            public void Dispose() => IsDisposed = true;
        }

        [Fact]
        public void SingleInstanceIsSharedByItsInterfacesButNotByIDisposable()
        {
            var services = new ServiceCollection();
            var factory = new ServiceCollectionRegistratorBuilderFactory(services);
            // Cast to the concrete builder to reach FinishRegistration.
            var builder = (ServiceCollectionRegistratorBuilder)factory.RegisterType<Component>()
                .AsImplementedInterfaces()
                .SingleInstance();
            builder.FinishRegistration();

            using var provider = services.BuildServiceProvider();

            // Component resolves as itself even without AsSelf here, IFirst and ISecond hand back
            // that same instance, and IDisposable is not registered at all.
            var component = provider.GetRequiredService<Component>();
            Assert.Same(component, provider.GetRequiredService<IFirst>());
            Assert.Same(component, provider.GetRequiredService<ISecond>());
            Assert.Null(provider.GetService<IDisposable>());
        }

        [Fact]
        public void AsSelfSingleInstanceResolvesTheComponentItself()
        {
            var services = new ServiceCollection();
            var builder = (ServiceCollectionRegistratorBuilder)new ServiceCollectionRegistratorBuilderFactory(services)
                .RegisterType<Component>()
                .AsSelf()
                .AsImplementedInterfaces()
                .SingleInstance();
            builder.FinishRegistration();

            using var provider = services.BuildServiceProvider();

            Assert.Same(provider.GetRequiredService<Component>(), provider.GetRequiredService<IFirst>());
        }

        [Fact]
        public void WithoutSingleInstanceEachRequestGetsANewOne()
        {
            var services = new ServiceCollection();
            var builder = (ServiceCollectionRegistratorBuilder)new ServiceCollectionRegistratorBuilderFactory(services)
                .RegisterType(typeof(Component))
                .AsImplementedInterfaces();
            builder.FinishRegistration();

            using var provider = services.BuildServiceProvider();

            // Without SingleInstance, each GetRequiredService call builds a new Component.
            Assert.NotSame(provider.GetRequiredService<IFirst>(), provider.GetRequiredService<IFirst>());
        }

        [Fact]
        public void AutoActivateCreatesTheComponentWhenTheStartFinishes()
        {
            var services = new ServiceCollection();
            var builder = (ServiceCollectionRegistratorBuilder)new ServiceCollectionRegistratorBuilderFactory(services)
                .RegisterType<Component>()
                .SingleInstance()
                .AutoActivate();
            var finisher = builder.FinishRegistration();
            using var provider = services.BuildServiceProvider();
            // The count is static, so the test compares against a reading taken after the provider
            // is built; the +1 then comes from running the finisher alone.
            var before = Component.Created;

            finisher(provider);

            Assert.Equal(before + 1, Component.Created);
        }

        [Fact]
        public void FormsTheServerDoesNotSupportThrow()
        {
            var factory = new ServiceCollectionRegistratorBuilderFactory(new ServiceCollection());

            // Open generic registration, instance registration and ExternallyOwned each throw at
            // the call itself, before any FinishRegistration.
            Assert.Throws<NotSupportedException>(() => factory.RegisterGenericType(typeof(Component)));
            Assert.Throws<NotSupportedException>(() => factory.RegisterInstance(new Component()));
            Assert.Throws<NotSupportedException>(() => factory.RegisterType<Component>().ExternallyOwned());
        }
    }
}
