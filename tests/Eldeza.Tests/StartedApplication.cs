using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CadCommands;
using Eldeza.CadLoader;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Implementation;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Implementation;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Diagnostics;
using Eldeza.Infrastructure.Implementation;
using Eldeza.Infrastructure.Implementation.Exceptions;
using Eldeza.Infrastructure.Implementation.FeedbackBugSending;
using Eldeza.Infrastructure.Implementation.Notification;
using Eldeza.Infrastructure.Implementation.UserData;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.Logging;
using Eldeza.Logging.Configuration;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Project;
using Prisarix.CadInterop;
using Prisarix.CadInterop.Context;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;

namespace Eldeza.Tests;

/// <summary>
/// The root and application lifetimes as DllMain.Init builds them on the host stand-in, with
/// the application reactors run; the services a test asks for come from a nested lifetime.
/// </summary>
internal sealed class StartedApplication : IDisposable
{
    private readonly IRootLifetimeManager _rootLifetimeManager;
    private readonly IAsyncNestedLifetime _applicationLifetime;
    private readonly INestedLifetime _servicesLifetime;
    private readonly ConcurrentExceptionLogger _exceptionLogger;
    private readonly string _logFile;

    /// <summary>
    /// Starts the application; a test's own registrations (a component of its own in a lifetime the program makes) go
    /// in with the start's, as DllMain's registrations do.
    /// </summary>
    public StartedApplication(string dataFolder, params IRegistration[] testRegistrations)
        : this(dataFolder, Type.EmptyTypes, testRegistrations)
    {
    }

    /// <summary>
    /// Starts the application with a test's own classes (a command of its own) taken with the program's types, as the
    /// types of a loaded module are.
    /// </summary>
    public StartedApplication(string dataFolder, Type[] testTypes, params IRegistration[] testRegistrations)
    {
        _ = typeof(ApplicationReactorInitializer).Assembly;
        _ = typeof(RootLifetimeConfigurator).Assembly;

        var initParameters = new InitParameters(1049, Host.CreateEnvironment(), Host.ContextExecutor, Host.CommandLineManager);
        _logFile = Path.Combine(dataFolder, "logs", "log.txt");
        var loggerSettings = new ConfigurationSettings(Path.Combine(dataFolder, "loggerConfiguration.txt"), _logFile);
        var generalLogger = RootLogger.GetInstance(loggerSettings);
        var typesProvider = new LoadableTypesProvider(testTypes, typeof(CallingThreadDispatcherManager));
        var jsonSerializerProvider = new ConcurrentJsonSerializerProvider(typesProvider);

        var registrations = new List<IRegistration>
        {
            new RegistrationWithCustomDependencies<IApplicationLifetimeTag>(
                typeof(ConcurrentCadContextExecutorImplementation),
                new[] { new CustomDependency<ICadContextExecutor>(initParameters.DispatcherCadContextExecutor) },
                isDefault: true),
            new RegistrationWithCustomDependencies<IApplicationLifetimeTag>(
                typeof(ConcurrentCadCommandLineManager),
                new[] { new CustomDependency<ICadCommandLineManager>(initParameters.CadCommandLineManager) },
                isDefault: true),
            new InstanceRegistration<IApplicationLifetimeTag>(new CallingThreadDispatcherManager()),
        };
        var exceptionLoggerInstances = ExceptionLoggerInstances(dataFolder, generalLogger, jsonSerializerProvider);
        _exceptionLogger = exceptionLoggerInstances.OfType<ConcurrentExceptionLogger>().Single();
        registrations.AddRange(exceptionLoggerInstances.Select(i => new InstanceRegistration<IApplicationLifetimeTag>(i)));
        registrations.Add(new InstanceRegistration<IApplicationLifetimeTag>(jsonSerializerProvider));
        registrations.AddRange(testRegistrations);

        var builder = new RootLifetimeBuilder(generalLogger);
        new RootLifetimeConfigurator(generalLogger).Configure(
            typesProvider,
            builder,
            new RootLifetimeConfigurationParameters(registrations, RootLogger.GetAssemblyInterceptionException(loggerSettings), RootLogger.InterceptingEnabled(loggerSettings)));
        _rootLifetimeManager = builder.Build();
        _applicationLifetime = _rootLifetimeManager.RootLifetime.CreateAsyncLifetime<IApplicationLifetimeTag>().AsTask().GetAwaiter().GetResult();

        using (var environmentProvider = new DllMainCadEnvironmentProvider(initParameters.CadEnvironment))
        {
            var initializer = ConstantList.Create<IRegistration>(
                new InstanceRegistration<IDllMainLifetimeTag>(environmentProvider),
                new SingletonRegistration<IDllMainLifetimeTag>(typeof(ApplicationReactorInitializer), isDefault: true));
            using var _ = _applicationLifetime.CreateLifetime<IDllMainLifetimeTag>(initializer);
        }

        _servicesLifetime = _applicationLifetime.CreateLifetime<IDllMainLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IDllMainLifetimeTag>(Services),
            new SingletonRegistration<IDllMainLifetimeTag>(typeof(ServicesCatcher), isDefault: true)));
    }

    public CadApplication Host { get; } = new();

    public ApplicationServices Services { get; } = new();

    /// <summary>
    /// A lifetime nested in the application lifetime, for what a test builds in it.
    /// </summary>
    public ILifetime Lifetime => _servicesLifetime;

    /// <summary>
    /// A lifetime nested in the application lifetime, with the given registrations added.
    /// </summary>
    public INestedLifetime CreateLifetime(ConstantList<IRegistration> registrations) =>
        _applicationLifetime.CreateLifetime<IDllMainLifetimeTag>(registrations);

    /// <summary>
    /// The application lifetime, for project lifetimes a test makes in it as Eldeza.Core.Container.Implementation's project lifetime manager does.
    /// </summary>
    public IAsyncLifetime ApplicationLifetime => _applicationLifetime;

    /// <summary>
    /// A lifetime of the application's in which a <see cref="NotificationCatcher"/> takes what the program publishes until
    /// it ends.
    /// </summary>
    public ValueTask<IAsyncNestedLifetime> ListenToNotifications() =>
        _applicationLifetime.CreateAsyncLifetime<IDllMainLifetimeTag>(ConstantList.Create<IRegistration>(
            new AsSelfSingletonRegistration<IDllMainLifetimeTag>(typeof(NotificationCatcher))));

    /// <summary>
    /// Runs a command's body with an environment provider over a new environment of the host, as Eldeza.CadCommands.Implementation's registers run a
    /// command: the provider holds the address of an environment on a frame that waits for the body to end.
    /// </summary>
    public Task RunCommand(Func<CadCommandEnvironmentProvider, Task> body) => Task.Run(() =>
    {
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(_servicesLifetime).Create(Host.CreateEnvironment());
        using var provider = new CadCommandEnvironmentProvider(environment);
        body(provider).GetAwaiter().GetResult();
    });

    /// <summary>
    /// A project lifetime in the application lifetime, as Eldeza.Core.Container.Implementation's project lifetime manager makes one, for a project kept in
    /// the given folder.
    /// </summary>
    public async Task<IAsyncNestedLifetime> OpenProject(string projectFolder)
    {
        Directory.CreateDirectory(projectFolder);
        var configuration = new ProjectConfiguration(false, projectFolder, "Project1");
        return await _applicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
    }

    public void Dispose()
    {
        _servicesLifetime.Dispose();
        _applicationLifetime.DisposeAsync().AsTask().GetAwaiter().GetResult();
        _rootLifetimeManager.DisposeAsync().AsTask().GetAwaiter().GetResult();
        // As Eldeza.CadLoader's DllMain: the exception logger goes last, and its loop gives its pool thread back.
        _exceptionLogger.DisposeAsync().AsTask().GetAwaiter().GetResult();
        // The host exits after the plug-in's Uninit: the drawings of the test's documents and databases are freed.
        Host.Dispose();
    }

    /// <summary>
    /// The errors the application's log holds (the exception logger writes each exception posted to it as one), such as
    /// a typed command's failure that Eldeza.CadCommands.Implementation's register posts.
    /// </summary>
    public string[] LoggedErrors()
    {
        try
        {
            using var reader = new StreamReader(new FileStream(_logFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
            return reader.ReadToEnd().Split("[Error]").Skip(1).ToArray();
        }
        catch (IOException)
        {
            return [];
        }
    }

    /// <summary>
    /// Deletes a test's data folder, trying again while lines the application still logs land in it.
    /// </summary>
    public static void DeleteDataFolder(string dataFolder)
    {
        for (var attempt = 1; Directory.Exists(dataFolder); attempt++)
        {
            try
            {
                Directory.Delete(dataFolder, recursive: true);
            }
            catch (IOException) when (attempt < 10)
            {
                System.Threading.Thread.Sleep(200);
            }
        }
    }

    private static object[] ExceptionLoggerInstances(string dataFolder, ILogger logger, ConcurrentJsonSerializerProvider jsonSerializerProvider)
    {
        var applicationInformation = new Eldeza.Application.ApplicationInformation(dataFolder);
        var environmentInfoProvider = new EnvironmentInfoProvider(applicationInformation);
        var notificationService = new ConcurrentNotificationService(new NotificationSubscriber());
        var feedbackAndBugSenderService = new ConcurrentFeedbackAndBugSenderService(notificationService, logger, new BugzServiceWrapper());
        var exceptionLogger = new ConcurrentExceptionLogger(
            new ExceptionInformationBuilder(environmentInfoProvider, applicationInformation),
            new AdditionalInformationCollector(new IAdditionalInformationCreator[] { new OutOfMemoryInformationCreator() }),
            feedbackAndBugSenderService,
            logger);
        var userDataCache = new UserDataCache(applicationInformation, logger, jsonSerializerProvider.CreateJsonSerializer());
        return new object[] { exceptionLogger, applicationInformation, environmentInfoProvider, notificationService, feedbackAndBugSenderService, userDataCache };
    }
}

/// <summary>
/// The application lifetime's project manager and its busy indicator, as the container hands
/// them out.
/// </summary>
internal sealed class ApplicationServices : IApplicationServicesSink
{
    public IConcurrentProjectManager ProjectManager { get; private set; } = null!;

    public IConcurrentProjectManagerBusyIndicator BusyIndicator { get; private set; } = null!;

    public void Take(IConcurrentProjectManager projectManager, IConcurrentProjectManagerBusyIndicator busyIndicator)
    {
        ProjectManager = projectManager;
        BusyIndicator = busyIndicator;
    }
}

internal interface IApplicationServicesSink
{
    void Take(IConcurrentProjectManager projectManager, IConcurrentProjectManagerBusyIndicator busyIndicator);
}

internal sealed class ServicesCatcher
{
    public ServicesCatcher(IApplicationServicesSink sink, IConcurrentProjectManager projectManager, IConcurrentProjectManagerBusyIndicator busyIndicator)
    {
        sink.Take(projectManager, busyIndicator);
    }
}

/// <summary>
/// In place of Init's WPF dispatcher manager: the test's thread stands for the CAD main thread.
/// </summary>
internal sealed class CallingThreadDispatcherManager : IConcurrentUIDispatcherManager
{
    public void Invoke(Action action) => action();

    public Task InvokeAsync(Action action)
    {
        action();
        return Task.CompletedTask;
    }

    public Task InvokeAsync(Func<Task> action) => action();
}
