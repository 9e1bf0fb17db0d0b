using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Eldeza.CadCommands.Implementation;
using Eldeza.CadCommands.Implementation.Project;
using Eldeza.CadLoader;
using Eldeza.CadPlatform.Implementation;
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Implementation;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Logging;
using Eldeza.Logging.Configuration;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop;
using Prisarix.CadInterop.Context;
using Prisarix.CadInterop.Services;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// The registrations DllMain.Init builds the container from: its own registrations of the host's
/// executor and command line first, then what the loaded modules declare by attributes and custom
/// registrators.
/// </summary>
public sealed class InitRegistrationsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public void Init_configuration_finds_the_reactors_and_commands_of_the_loaded_modules()
    {
        // The modules DllMain loads beside it; here they are loaded by referencing them.
        _ = typeof(ApplicationReactorInitializer).Assembly;
        _ = typeof(RootLifetimeConfigurator).Assembly;

        var host = new CadApplication();
        var initParameters = new InitParameters(1049, host.CreateEnvironment(), host.ContextExecutor, host.CommandLineManager);
        var loggerSettings = new ConfigurationSettings(Path.Combine(_dataFolder, "loggerConfiguration.txt"), Path.Combine(_dataFolder, "logs", "log.txt"));
        var generalLogger = RootLogger.GetInstance(loggerSettings);
        var typesProvider = new LoadableTypesProvider(Type.EmptyTypes);

        // CadComponentsRegistrator's registrations of the host's services (the UI dispatcher one
        // needs WPF), then the JSON serializer provider, as Init adds them.
        var executorRegistration = new RegistrationWithCustomDependencies<IApplicationLifetimeTag>(
            typeof(ConcurrentCadContextExecutorImplementation),
            new[] { new CustomDependency<ICadContextExecutor>(initParameters.DispatcherCadContextExecutor) },
            isDefault: true);
        var commandLineRegistration = new RegistrationWithCustomDependencies<IApplicationLifetimeTag>(
            typeof(ConcurrentCadCommandLineManager),
            new[] { new CustomDependency<ICadCommandLineManager>(initParameters.CadCommandLineManager) },
            isDefault: true);
        var jsonRegistration = new InstanceRegistration<IApplicationLifetimeTag>(new ConcurrentJsonSerializerProvider(typesProvider));
        var parameters = new RootLifetimeConfigurationParameters(
            new List<IRegistration> { executorRegistration, commandLineRegistration, jsonRegistration },
            RootLogger.GetAssemblyInterceptionException(loggerSettings),
            RootLogger.InterceptingEnabled(loggerSettings));

        var probe = new RegistrationsProbe();
        new RootLifetimeConfigurator(generalLogger).Configure(typesProvider, probe, parameters);

        var registrations = probe.Registrations;
        Assert.Same(executorRegistration, registrations[0]);
        Assert.Same(commandLineRegistration, registrations[1]);
        Assert.Same(jsonRegistration, registrations[2]);

        // The command registration applier is an application lifetime reactor, registered by the
        // reactor registrator; the command mapper it uses by its lifetime attribute.
        Assert.Contains(registrations, r => r.ComponentType == typeof(ConcurrentCommandRegistrationApplier) && r.LifetimeTag == typeof(IApplicationLifetimeTag));
        Assert.Contains(registrations, r => r.ComponentType == typeof(ConcurrentCadCommandMapper) && r.LifetimeTag == typeof(IApplicationLifetimeTag));

        // The loaded project command is offered as a description at application start.
        Assert.Contains(registrations, r => r.ComponentType == typeof(ConcurrentProjectDummyCadCommandProvider));

        // Logging interception stays off while the logger configuration does not turn it on.
        Assert.False(probe.IsLoggingInterceptionEnabled);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
