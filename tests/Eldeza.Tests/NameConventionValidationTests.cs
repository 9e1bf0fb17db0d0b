/*
 * Tests that the root lifetime configuration rejects components that break the naming convention.
 * One case is a component shared in the application lifetime whose name lacks the Concurrent
 * prefix; the other is a component per data-provider lifetime whose name has it. Configure runs
 * the configurator over an empty types provider extended by the one added type, with no
 * registrations and a logger that discards everything. Each test then checks the message of the
 * InvalidOperationException it throws.
 */
using System;
using System.Linq;
using System.Reflection;
using Eldeza.Container;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.Implementation;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Interceptors;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// The name convention check (Eldeza.ConcurrentNameConventionValidation) as Init's configuration of the root lifetime runs it over the
/// loaded modules' registrations, with one more component added to them.
/// </summary>
public sealed class NameConventionValidationTests
{
    [Fact]
    public void Init_configuration_refuses_a_shared_component_without_the_concurrent_prefix()
    {
        // The message must name the rejected type by its full name, so the check is tied to this
        // exact component.
        var exception = Assert.Throws<InvalidOperationException>(() => Configure(typeof(SharedCounter)));

        Assert.Contains(typeof(SharedCounter).FullName!, exception.Message);
    }

    [Fact]
    public void Init_configuration_refuses_the_concurrent_prefix_in_an_isolated_lifetime()
    {
        // The type is registered per data-provider lifetime scope, and the expected message
        // mentions an isolated lifetime scope.
        var exception = Assert.Throws<InvalidOperationException>(() => Configure(typeof(ConcurrentDataCounter)));

        Assert.Contains("isolated lifetime scope", exception.Message);
    }

    private static void Configure(Type addedComponent)
    {
        var parameters = new RootLifetimeConfigurationParameters(Array.Empty<IRegistration>(), Array.Empty<string>(), false);

        // The inner provider is given Type.EmptyTypes, so the added component is the only type the
        // configurator sees.
        new RootLifetimeConfigurator(new SilentLogger()).Configure(new TypesWith(new LoadableTypesProvider(Type.EmptyTypes), addedComponent), new RegistrationsProbe(), parameters);
    }

    /// <summary>
    /// Both test components implement this interface, so they differ only in their lifetime
    /// attribute and their name.
    /// </summary>
    public interface ICounter
    {
        int Next();
    }

    /// <summary>
    /// Marked as a proxy only so that the other start tests' types provider leaves it out.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    [InterceptorProxyClass]
    internal sealed class SharedCounter : ICounter
    {
        public int Next() => 1;
    }

    [InstancePerMatchingLifetimeScope(typeof(IDataProviderLifetimeTag))]
    [InterceptorProxyClass]
    internal sealed class ConcurrentDataCounter : ICounter
    {
        public int Next() => 1;
    }

    /// <summary>
    /// Wraps a types provider and appends one type. Every enumeration method is built on Types, so
    /// each filter also sees the added type.
    /// </summary>
    private sealed class TypesWith(IEldezaTypesProvider inner, Type added) : IEldezaTypesProvider
    {
        public ConstantList<Assembly> Assemblies => inner.Assemblies;

        /// <summary>
        /// Computed once, at construction, from the inner provider's types followed by the added
        /// type.
        /// </summary>
        public ConstantList<Type> Types { get; } = inner.Types.AsEnumerable().Append(added).ToConstantList();

        public TypeEnumeration EnumerateTypes() => new(Types.AsEnumerable());

        public TypeEnumeration TypesWithAttribute<TAttribute>() where TAttribute : Attribute => EnumerateTypes().WithAttribute<TAttribute>();

        public TypeEnumeration TypesWithBase<TBase>() => EnumerateTypes().WhereAssignableTo<TBase>();

        public TypeEnumeration TypesWithBase(Type baseType) => EnumerateTypes().WhereAssignableTo(baseType);
    }

    /// <summary>
    /// Every overload passes its arguments on to the params overload, which discards them.
    /// </summary>
    private sealed class SilentLogger : ILogger
    {
        public void Log(LogEventLevel level, string message) => Log(level, message, Array.Empty<object>());

        public void Log<T>(LogEventLevel level, string format, T parameter) => Log(level, format, new object?[] { parameter });

        public void Log<T1, T2>(LogEventLevel level, string format, T1 parameter1, T2 parameter2) => Log(level, format, new object?[] { parameter1, parameter2 });

        public void Log<T1, T2, T3>(LogEventLevel level, string format, T1 parameter1, T2 parameter2, T3 parameter3) =>
            Log(level, format, new object?[] { parameter1, parameter2, parameter3 });

        public void Log(LogEventLevel level, string format, params object?[] parameters)
        {
            // The configuration logs only a fatal type load failure, which these tests don't cause.
        }
    }
}
