/*
 * Builds the root lifetime's registration list and hands it to the builder, optionally enabling
 * logging interception. The list starts with the additional registrations from the parameters. In
 * DEBUG builds the assemblies are validated next. Then the active fixtures are collected, and the
 * named-tag and isolated-tag registrations are each gathered, filtered by those fixtures and, in
 * DEBUG builds, validated. A ReflectionTypeLoadException raised along the way is logged as fatal
 * and rethrown.
 */
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.RegistrationValidation;
using Prisarix.Common.Logging;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Core.Container.Implementation;

public sealed class RootLifetimeConfigurator
{
    private readonly ILogger _logger;

    public RootLifetimeConfigurator(ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
    }

    public void Configure(
        IEldezaTypesProvider typesProvider,
        IRootLifetimeBuilder rootLifetimeBuilder,
        RootLifetimeConfigurationParameters parameters)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider);
        Guard.ThrowIf.Argument.IsNull(rootLifetimeBuilder);
        Guard.ThrowIf.Argument.IsNull(parameters);

        // Only ReflectionTypeLoadException is logged here; any other exception propagates without
        // a log entry.
        try
        {
            var registrations = AggregateRegistrations(typesProvider, parameters);

            rootLifetimeBuilder.WithRegistrations(registrations);

            if (parameters.EnableLoggingIntercepting)
            {
                // Interception is configured after the registrations are added, using the assembly
                // exceptions from the parameters.
                rootLifetimeBuilder.WithLoggingInterception(parameters.AssemblyInterceptionExceptions);
            }
        }
        catch (ReflectionTypeLoadException exception)
        {
            _logger.Fatal("Unrecoverable error during loading assemblies {@Exception}", exception);

            throw;
        }
    }

    private static IReadOnlyList<IRegistration> AggregateRegistrations(
        IEldezaTypesProvider typesProvider,
        RootLifetimeConfigurationParameters parameters)
    {
        var registrations = new List<IRegistration>();

        // Additional registrations come first in the list, ahead of every collected registration.
        registrations.AddRange(parameters.AdditionalRegistrations);

        ValidateAssemblies(typesProvider);

        // The fixture list is computed once and shared by both tag families.
        var activeFixtures = ActiveFixtureCollector.Collect(typesProvider);

        var namedRegistrations = CustomRegistratorCollector.Collect<INamedLifetimeTag>(typesProvider);
        namedRegistrations = RegistrationFilter.Filter(activeFixtures, namedRegistrations);
        // Only the registrations that survived filtering are validated, and each family is
        // validated on its own.
        ValidateRegistration<INamedLifetimeTag>(typesProvider, namedRegistrations);
        registrations.AddRange(namedRegistrations);

        var isolatedRegistrations = CustomRegistratorCollector.Collect<IIsolatedLifetimeTag>(typesProvider);
        isolatedRegistrations = RegistrationFilter.Filter(activeFixtures, isolatedRegistrations);
        ValidateRegistration<IIsolatedLifetimeTag>(typesProvider, isolatedRegistrations);
        registrations.AddRange(isolatedRegistrations);

        return registrations;
    }

    /// <summary>
    /// With Conditional("DEBUG"), calls are left out of builds without the DEBUG symbol, and so is
    /// the evaluation of their arguments.
    /// </summary>
    [Conditional("DEBUG")]
    private static void ValidateAssemblies(IEldezaTypesProvider typesProvider)
    {
        // Every type marked AssemblyValidatorAttribute is instantiated through its parameterless
        // constructor and given the provider's full assembly list.
        foreach (var validator in typesProvider
                     .TypesWithAttribute<AssemblyValidatorAttribute>()
                     .ThrowIfNotAssignableTo<IAssemblyValidator>()
                     .Select(Activator.CreateInstance)
                     .Cast<IAssemblyValidator>())
        {
            validator.Validate(typesProvider.Assemblies);
        }
    }

    [Conditional("DEBUG")]
    private static void ValidateRegistration<TLifetimeTag>(
        IEldezaTypesProvider typesProvider,
        IReadOnlyList<IRegistration> registrations)
        where TLifetimeTag : ILifetimeTag
    {
        var types = typesProvider.Types.AsReadOnly();

        // The query is lazy, so the validators are created inside the loop. Types that carry the
        // attribute but implement another family's validator interface are skipped.
        var validators = types.Where(
                t => t.GetCustomAttribute<RegistrationValidatorAttribute>() != null
                     && typeof(IRegistrationValidator<TLifetimeTag>).IsAssignableFrom(t))
            .Select(Activator.CreateInstance)
            .Cast<IRegistrationValidator<TLifetimeTag>>();

        // The map is built once and shared by every validator of this family.
        var registrationMap = GetRegistrationMap(registrations);

        foreach (var validator in validators)
        {
            validator.Validate(registrationMap);
        }
    }

    /// <summary>
    /// Each registration writes itself into the analyzer, and Provide is called only after all of
    /// them have been registered.
    /// </summary>
    private static IRegistrationMap GetRegistrationMap(IReadOnlyList<IRegistration> registrations)
    {
        var mapAnalyzer = new RegistrationValidation.RegistrationMapAnalyzer();
        foreach (var registration in registrations)
        {
            registration.Register(mapAnalyzer);
        }

        return mapAnalyzer.Provide();
    }
}
