using System.Collections.Generic;
using Eldeza.Container;

namespace Eldeza.Tests;

/// <summary>
/// Takes the registrations the root lifetime configurator hands to the root lifetime builder, in
/// order, so a test can see what Init would build the container from.
/// </summary>
internal sealed class RegistrationsProbe : IRootLifetimeBuilder
{
    public List<IRegistration> Registrations { get; } = new();

    public bool IsLoggingInterceptionEnabled { get; private set; }

    public IRootLifetimeBuilder WithRegistrations(IReadOnlyList<IRegistration> registrations)
    {
        Registrations.AddRange(registrations);
        return this;
    }

    public IRootLifetimeBuilder WithLoggingInterception(IReadOnlyList<string> assemblyInterceptionExceptions)
    {
        IsLoggingInterceptionEnabled = true;
        return this;
    }

    public IRootLifetimeManager Build() => throw new System.InvalidOperationException("The probe only records registrations.");
}
