/*
 * Collects registrations and logging settings, then Build creates the Autofac container and wraps
 * it in the root lifetime. The container itself gets only the infrastructure: the logger, the
 * registrations provider, the registrator, the generic factories and the lifetime services. The
 * collected registrations go to the RegistrationsProvider. The LifetimeFactory and the registrator
 * then apply them when lifetimes of each tag are created.
 */
using System.Collections.Generic;
using Autofac;
using Prisarix.Common.Logging;

namespace Eldeza.Container.Implementation;

/// <summary>
/// Builds the Autofac container and the root lifetime over it. The root holds the logger, the
/// factories and the lifetime services; the registrations themselves wait, grouped by tag, for
/// the lifetimes of their tag.
/// </summary>
public sealed class RootLifetimeBuilder : IRootLifetimeBuilder
{
    private readonly ILogger _logger;
    /// <summary>
    /// Each WithRegistrations call appends to this list, so registrations from several calls all
    /// add up. Duplicates are kept.
    /// </summary>
    private readonly List<IRegistration> _registrations = new();
    private bool _isLoggingInterceptionEnabled;
    private IReadOnlyList<string> _assemblyInterceptionExceptions = new List<string>();

    public RootLifetimeBuilder(ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
    }

    public IRootLifetimeBuilder WithRegistrations(IReadOnlyList<IRegistration> registrations)
    {
        Guard.ThrowIf.Argument.IsNull(registrations);
        _registrations.AddRange(registrations);
        return this;
    }

    public IRootLifetimeBuilder WithLoggingInterception(IReadOnlyList<string> assemblyInterceptionExceptions)
    {
        Guard.ThrowIf.Argument.IsNull(assemblyInterceptionExceptions);
        // Once logging interception is on, it cannot be turned off again. A later call replaces
        // the earlier exception list rather than adding to it.
        _isLoggingInterceptionEnabled = true;
        _assemblyInterceptionExceptions = assemblyInterceptionExceptions;
        return this;
    }

    public IRootLifetimeManager Build()
    {
        // The same provider and registrator instances go into the container and into the root's
        // LifetimeFactory. Every lifetime therefore draws on one set of registrations.
        var registrationsProvider = new RegistrationsProvider(_registrations);
        var registrator = new InterceptingRegistrator(_isLoggingInterceptionEnabled, _assemblyInterceptionExceptions);

        var builder = new ContainerBuilder();
        // ExternallyOwned keeps the container from disposing these handed-in instances when it is
        // disposed.
        builder.RegisterInstance(_logger).As<ILogger>().ExternallyOwned();
        builder.RegisterInstance(registrationsProvider).As<IRegistrationsProvider>().ExternallyOwned();
        builder.RegisterInstance(registrator).As<IRegistrator>().ExternallyOwned();
        // SingleInstance gives one factory per closed generic type for the whole container.
        builder.RegisterGeneric(typeof(Factory<>)).As(typeof(IFactory<>)).SingleInstance();
        builder.RegisterGeneric(typeof(Factory<,>)).As(typeof(IFactory<,>)).SingleInstance();
        builder.RegisterGeneric(typeof(Factory<,,>)).As(typeof(IFactory<,,>)).SingleInstance();
        builder.RegisterGeneric(typeof(Factory<,,,>)).As(typeof(IFactory<,,,>)).SingleInstance();
        builder.RegisterGeneric(typeof(Factory<,,,,>)).As(typeof(IFactory<,,,,>)).SingleInstance();
        builder.RegisterGeneric(typeof(Factory<,,,,,>)).As(typeof(IFactory<,,,,,>)).SingleInstance();
        builder.RegisterGeneric(typeof(IsolatedLifetimeFactory<,>)).As(typeof(IIsolatedLifetimeFactory<,>)).SingleInstance();
        LifetimeRegistrator.RegisterAsyncLifetime(builder);

        // Each Build call creates a new container and a new root lifetime from the current
        // settings.
        var container = builder.Build();
        var rootLifetime = new AsyncLifetimeWithOwnScope(container, new LifetimeFactory(registrationsProvider, registrator));
        return new RootLifetimeManager(rootLifetime);
    }
}
