using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CadLoader;
using Eldeza.CadPlatform.Implementation;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Implementation;
using Eldeza.Core.Container.LifetimeScopes;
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
using Prisarix.CadInterop;
using Prisarix.CadInterop.Context;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// The application lifetime as DllMain.Init builds it, on the CAD host stand-in.
/// </summary>
public sealed class CadEnvironmentTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public void Application_reactors_start_with_the_plugin_environment_and_attach_the_plugin_reactors_to_the_host()
    {
        _ = typeof(ApplicationReactorInitializer).Assembly;
        _ = typeof(RootLifetimeConfigurator).Assembly;

        var host = new CadApplication();
        var initParameters = new InitParameters(1049, host.CreateEnvironment(), host.ContextExecutor, host.CommandLineManager);
        var loggerSettings = new ConfigurationSettings(Path.Combine(_dataFolder, "loggerConfiguration.txt"), Path.Combine(_dataFolder, "logs", "log.txt"));
        var generalLogger = RootLogger.GetInstance(loggerSettings);
        var typesProvider = new LoadableTypesProvider();
        var jsonSerializerProvider = new ConcurrentJsonSerializerProvider(typesProvider);

        // Init's registrations: the host's executor and command line, the UI dispatcher manager (here
        // one that runs on the calling thread: WPF does not run here), the exception logger's
        // instances and the JSON serializer provider.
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
        registrations.AddRange(ExceptionLoggerInstances(generalLogger, jsonSerializerProvider).Select(i => new InstanceRegistration<IApplicationLifetimeTag>(i)));
        registrations.Add(new InstanceRegistration<IApplicationLifetimeTag>(jsonSerializerProvider));

        var builder = new RootLifetimeBuilder(generalLogger);
        new RootLifetimeConfigurator(generalLogger).Configure(
            typesProvider,
            builder,
            new RootLifetimeConfigurationParameters(registrations, RootLogger.GetAssemblyInterceptionException(loggerSettings), RootLogger.InterceptingEnabled(loggerSettings)));
        var rootLifetimeManager = builder.Build();
        var applicationLifetime = rootLifetimeManager.RootLifetime.CreateAsyncLifetime<IApplicationLifetimeTag>().AsTask().GetAwaiter().GetResult();

        // As Init runs the application reactors: the initializer makes the plug-in's environment
        // through the application lifetime's factory and hands it to each reactor.
        using (var environmentProvider = new DllMainCadEnvironmentProvider(initParameters.CadEnvironment))
        {
            var initializer = ConstantList.Create<IRegistration>(
                new InstanceRegistration<IDllMainLifetimeTag>(environmentProvider),
                new SingletonRegistration<IDllMainLifetimeTag>(typeof(ApplicationReactorInitializer), isDefault: true));
            using var _ = applicationLifetime.CreateLifetime<IDllMainLifetimeTag>(initializer);
        }

        Assert.Single(host.ViewReactorManager.Reactors);
        Assert.Single(host.QuitReactorRegistrator.Reactors);
        Assert.Single(host.EditorReactorRegistrator.Reactors);
        Assert.Single(host.DbObjectDeserializationReactorManager.Reactors);
        Assert.NotNull(host.MouseClickReactorRegistrator.Reactor);
        Assert.NotEmpty(host.DocManagerReactorRegistrator.Reactors);

        applicationLifetime.DisposeAsync().AsTask().GetAwaiter().GetResult();
        rootLifetimeManager.DisposeAsync().AsTask().GetAwaiter().GetResult();
    }

    /// <summary>
    /// The instances Init's exception logger factory adds to the application lifetime; the
    /// notifications are not passed through the WPF dispatcher, which does not run here.
    /// </summary>
    private object[] ExceptionLoggerInstances(ILogger logger, ConcurrentJsonSerializerProvider jsonSerializerProvider)
    {
        var applicationInformation = new Eldeza.Application.ApplicationInformation(_dataFolder);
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

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            Directory.Delete(_dataFolder, recursive: true);
        }
    }

    /// <summary>
    /// In place of Init's WPF dispatcher manager: the test's thread stands for the CAD main thread.
    /// </summary>
    private sealed class CallingThreadDispatcherManager : IConcurrentUIDispatcherManager
    {
        public void Invoke(Action action) => action();

        public Task InvokeAsync(Action action)
        {
            action();
            return Task.CompletedTask;
        }

        public Task InvokeAsync(Func<Task> action) => action();
    }
}
