using System;
using System.Collections.Generic;
using System.IO;
using Eldeza.Application;
using Eldeza.CadLoader;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.ApplicationLifetimeReactors;
using Eldeza.CadPlatform.Implementation;
using Eldeza.CadPlatform.Implementation.ApplicationLifetimeReactors;
using Eldeza.CadPlatform.Implementation.ProtectionManger;
using Eldeza.CommonAddIn;
using Eldeza.Container;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Implementation;
using Eldeza.License;
using Eldeza.Licensing;
using Eldeza.Logging;
using Eldeza.Logging.Configuration;
using Prisarix.CadInterop;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// The licence check at application start, on the host stand-in, whose protection service refuses
/// every licence.
/// </summary>
public sealed class LicenceCheckTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public void Refused_licence_and_missing_nano_module_are_both_recorded_and_the_status_says_not_licensed()
    {
        var host = new CadApplication();
        var applicationInformation = new ApplicationInformation(_dataFolder);
        var statusStore = new ConcurrentLicenseStatusStore();
        IConcurrentApplicationLifetimeReactor checker = new ConcurrentPrisarixLicenseChecker(
            new ProductWithoutFeature(),
            new BimProtectionInformation(),
            new NanoCorpProtectionInformation(),
            applicationInformation,
            statusStore);

        // As Init runs the application reactors: the initializer's constructor runs each one.
        using (var environmentProvider = new DllMainCadEnvironmentProvider(host.CreateEnvironment()))
        {
            _ = new ApplicationReactorInitializer(environmentProvider, new ConcurrentExtendedCadEnvironmentFactory(), new UnusedCadEnvironmentFactory(), new[] { checker });
        }

        var request = Assert.Single(host.ProtectionManager.Requests);
        Assert.Equal(applicationInformation.ProductName, request.ProductName);
        IConcurrentLicenseStatusProvider gate = statusStore;
        Assert.Equal(LicenseStatus.InvalidLicense | LicenseStatus.InvalidNanoEnvironment, gate.LicenseStatus);
    }

    [Fact]
    public void Start_finds_the_checker_as_a_reactor_and_outside_the_EvviVel_host_registers_the_status_only_which_says_not_licensed()
    {
        _ = typeof(ApplicationReactorInitializer).Assembly;
        var typesProvider = new LoadableTypesProvider(Type.EmptyTypes);

        var reactors = new ApplicationLifetimeReactorRegistrator().GetRegistrations(typesProvider);
        Assert.Contains(reactors, r => r.ComponentType == typeof(ConcurrentPrisarixLicenseChecker));

        var loggerSettings = new ConfigurationSettings(Path.Combine(_dataFolder, "loggerConfiguration.txt"), Path.Combine(_dataFolder, "logs", "log.txt"));
        var parameters = new RootLifetimeConfigurationParameters(
            new List<IRegistration>(),
            RootLogger.GetAssemblyInterceptionException(loggerSettings),
            RootLogger.InterceptingEnabled(loggerSettings));
        var probe = new RegistrationsProbe();
        new RootLifetimeConfigurator(RootLogger.GetInstance(loggerSettings)).Configure(typesProvider, probe, parameters);

        // The checker requires the EvviVel fixture, which nothing activates here, so it is not
        // registered; the status the gate reads then stays as the store starts.
        Assert.DoesNotContain(probe.Registrations, r => r.ComponentType == typeof(ConcurrentPrisarixLicenseChecker));
        Assert.Contains(probe.Registrations, r => r.ComponentType == typeof(ConcurrentLicenseStatusStore));
        IConcurrentLicenseStatusProvider gate = new ConcurrentLicenseStatusStore();
        Assert.Equal(LicenseStatus.InvalidLicense, gate.LicenseStatus);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// The code holds no product feature (IProductProtectionInformation has no implementer), so the
    /// product's feature is sent empty.
    /// </summary>
    private sealed class ProductWithoutFeature : IProductProtectionInformation
    {
        public string FeatureName => string.Empty;

        public string VersionName => string.Empty;

        public object? Icon => null;
    }

    /// <summary>
    /// The licence check does not use the plug-in's environment; the plug-in's factory needs the
    /// palette, jig and input factories, which are not built.
    /// </summary>
    private sealed class UnusedCadEnvironmentFactory : IConcurrentCadEnvironmentFactory
    {
        public Eldeza.CadPlatform.CadEnvironment Create(Prisarix.CadInterop.CadEnvironment cadEnvironment) => default;
    }
}
