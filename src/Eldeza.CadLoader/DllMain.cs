/*
 * Hosts the Eldeza add-in inside the CAD process across its load and unload calls. The constructor
 * only fixes the data folder and the logger file locations. Configure gives the gate a logger, a
 * level monitor, a dispatcher wrapper and an optional work observer, and makes the current
 * thread's dispatcher its synchronization context. Init loads the assemblies, builds the exception
 * logger, the root container and the application lifetime, then runs the reactor initializers in a
 * brief nested lifetime and routes the host's unhandled exceptions to the logger. Uninit needs a
 * completed Init: it runs the reactor deinitializers, disables the UI dispatcher manager, and
 * disposes the lifetimes and the logger in reverse order of creation.
 */
using Eldeza.Application;
using Eldeza.CadLoader.ExceptionLogger;
using Eldeza.CadGate.Logging;
using Eldeza.CadPlatform.Implementation.Information;
using Eldeza.CadPlatform.Information;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Implementation;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Infrastructure.Implementation.Exceptions;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.Infrastructure.Model.Json;
using Eldeza.Logging;
using Eldeza.Logging.Configuration;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Utils.Diagnostics;
using Prisarix.CadInterop;
using Prisarix.CadInterop.Logging;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;
using Eldeza.CadPlatform.Tasks;

namespace Eldeza.CadLoader
{
    /// <summary>
    /// Eldeza DllMain.
    /// </summary>
    public sealed partial class DllMain
    {
        private readonly IApplicationInformation _applicationInformation;
        private readonly ConfigurationSettings _loggerSettings;

        /// <summary>
        /// These fields are assigned one by one in Init. A failure before an assignment, including
        /// failed assembly loading, leaves the field null, and the guards in Uninit then throw.
        /// </summary>
        private IRootLifetimeManager? _rootLifetimeManager;
        private IAsyncNestedLifetime? _applicationLifetime;
        private ConcurrentExceptionLogger? _exceptionLogger;

        public DllMain()
        {
            // The default is per-user local application data. Under AutocadMap the common
            // all-users folder is used instead, and the logger files follow that choice.
            var applicationDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            if (CadInformation.GetPlatform() == CadPlatform.Information.CadPlatform.AutocadMap)
            {
                applicationDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            }

            _applicationInformation = new ApplicationInformation(applicationDataFolder);
            var localAppDataFolder = _applicationInformation.LocalAppDataFolder;

            var configurationPath = Path.Combine(localAppDataFolder, "loggerConfiguration.txt");
            var logPath = Path.Combine(localAppDataFolder, "logs\\log.txt");

            _loggerSettings = new(configurationPath, logPath);
        }

        public GateConfigurationParameters Configure()
        {
            var rootLogger = RootLogger.GetInstance(_loggerSettings);
            var loggerLevelMonitor = new LoggerLevelMonitor(rootLogger);

            var mainDispatcher = Dispatcher.CurrentDispatcher;
            var prisarixDispatcher = new EldezaDispatcher(mainDispatcher);

            // After this, awaits on this thread resume through the current thread's dispatcher
            // rather than on the thread pool.
            SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(mainDispatcher));

            // The observer is passed only when the own-work timeline is enabled; otherwise the
            // gate gets null.
            var clientCodeObserver = OwnWorkTimeline.IsEnabled ? new OwnWorkGateObserver() : null;
            return new GateConfigurationParameters(rootLogger, loggerLevelMonitor, prisarixDispatcher, isClientCodeExceptionMustBeReported: false, clientCodeObserver);
        }

        public void Init(InitParameters initParameters)
        {
            SetUpCulture(initParameters.LocaleCodePage);
            var mainDispatcher = Dispatcher.CurrentDispatcher;

            var generalLogger = RootLogger.GetInstance(_loggerSettings);
            // A loading failure is held instead of thrown, because it can only be reported once
            // the exception logger below exists.
            Exception? assembliesLoadingException = null;
            try
            {
                AssembliesLoader.LoadAll();
            }
            catch (Exception ex)
            {
                assembliesLoadingException = ex;
            }

            var typesProvider = new EldezaTypesProvider();

            var jsonSerializerProvider = new ConcurrentJsonSerializerProvider(typesProvider);
            var jsonSerializer = jsonSerializerProvider.CreateJsonSerializer();
            // The logger is created outside the try block so that both the loading failure and any
            // later setup failure can be posted to it.
            var exceptionLoggerFactoryResult = CreateExceptionLogger(generalLogger, initParameters, jsonSerializer);
            // After a loading failure, Init posts the failure and returns without building the
            // container, which leaves all three lifetime fields null.
            if (assembliesLoadingException is not null)
            {
                exceptionLoggerFactoryResult.Logger.Post(assembliesLoadingException);
                return;
            }

            try
            {
                var regs = exceptionLoggerFactoryResult.InstancesForAdditionalRegistration.Select(i => new InstanceRegistration<IApplicationLifetimeTag>(i));

                // The three CAD component registrations come first, then the logger's extra
                // instances. The JSON serializer provider that made the logger's serializer is
                // appended last, so components resolve that same provider.
                var registrations = CadComponentsRegistrator.BuildRegistrations(initParameters, mainDispatcher).Union(regs).ToList();
                registrations.Add(new InstanceRegistration<IApplicationLifetimeTag>(jsonSerializerProvider));

                var isLoggingInterceptingEnabled = GetLoggingInterceptingStatus();

                var assemblyInterceptionExceptions = RootLogger.GetAssemblyInterceptionException(_loggerSettings);

                var rootLifetimeConfigurationParameters = new RootLifetimeConfigurationParameters(registrations, assemblyInterceptionExceptions, isLoggingInterceptingEnabled);
                var rootLifetimeBuilder = new RootLifetimeBuilder(generalLogger);

                var rootLifetimeConfigurator = new RootLifetimeConfigurator(generalLogger);

                rootLifetimeConfigurator.Configure(typesProvider, rootLifetimeBuilder, rootLifetimeConfigurationParameters);
                _rootLifetimeManager = rootLifetimeBuilder.Build();

                // This blocks the calling thread until the async application lifetime exists.
                // GetResult rethrows any failure into the catch below.
                _applicationLifetime = _rootLifetimeManager.RootLifetime.CreateAsyncLifetime<IApplicationLifetimeTag>().ContinueOnCadThread().GetAwaiter().GetResult();

                _exceptionLogger = exceptionLoggerFactoryResult.Logger;
                var cadEnvironment = initParameters.CadEnvironment;
                // Reactors start only after the application lifetime exists, and the unhandled
                // exception hook is attached only after they finish. If a reactor throws, the hook
                // is never attached and the failure goes to the catch.
                InitializeLifetimeReactors(cadEnvironment, _applicationLifetime);
                SubscribeToUnhandledException(cadEnvironment, exceptionLoggerFactoryResult.Logger);
            }
            catch (Exception ex)
            {
                // Setup failures are posted instead of rethrown, so they do not reach the host
                // from here.
                exceptionLoggerFactoryResult.Logger.Post(ex);
            }
        }

        private bool GetLoggingInterceptingStatus()
        {
            return RootLogger.InterceptingEnabled(_loggerSettings);
        }

        public void Uninit(UninitParameters uninitParameters)
        {
            Guard.ThrowIf.Field.IsNull(_applicationLifetime);

            // Reactors are deinitialized synchronously first, while the application lifetime that
            // hosts their nested lifetime still exists.
            DeinitializeLifetimeReactors(uninitParameters.CadEnvironment, _applicationLifetime);
            // This blocks until the asynchronous teardown finishes, so Uninit returns only after
            // both lifetimes and the logger are disposed.
            UninitAsync().GetAwaiter().GetResult();
        }

        private async CadTask UninitAsync()
        {
            Guard.ThrowIf.Field.IsNull(_rootLifetimeManager);
            Guard.ThrowIf.Field.IsNull(_applicationLifetime);
            Guard.ThrowIf.Field.IsNull(_exceptionLogger);

            DeinitializeUiDispatcherManager(_applicationLifetime);

            // Disposal runs in reverse creation order: the application lifetime, then the root
            // manager, then the exception logger, which stays available while the lifetimes shut
            // down.
            await _applicationLifetime.DisposeAsync().ContinueOnCadThread();
            await _rootLifetimeManager.DisposeAsync().ContinueOnCadThread();

            await _exceptionLogger.DisposeAsync().ContinueOnCadThread();
        }

        private static void SetUpCulture(int localeCodePage)
        {
            // CultureInfo(int) reads the value as a culture identifier, and an unknown identifier
            // throws before anything is loaded.
            var russianCulture = new CultureInfo(localeCodePage);
            CultureInfo.DefaultThreadCurrentUICulture = russianCulture;
            Thread.CurrentThread.CurrentUICulture = russianCulture;

            // WPF lets a type's property metadata be overridden only once, so a second call in the
            // same process throws.
            FrameworkElement.LanguageProperty.OverrideMetadata(
                typeof(FrameworkElement),
                new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(russianCulture.IetfLanguageTag)));
        }

        [Conditional("DEBUG")]
        private static void ThrowIfAssemblyInterceptionExceptionsMissing(IEldezaTypesProvider typesProvider, IReadOnlyList<string> assemblyInterceptionExceptions)
        {
            var assemblyNames = typesProvider.Assemblies.ToConstantSet(a => a.GetName().Name);
            if (assemblyInterceptionExceptions.Any(assemblyException => !assemblyNames.Contains(assemblyException)))
            {
                throw new InvalidOperationException("One of assembly interception exceptions was not load to appdomain");
            }
        }

        private ExceptionLoggerFactoryResult CreateExceptionLogger(ILogger logger, InitParameters initParameters, IJsonSerializer serializer)
        {
            // This takes the dispatcher of the calling thread, so it must run on the thread that
            // called Init.
            var mainDispatcher = Dispatcher.CurrentDispatcher;
            var exceptionLoggerFactory = new ExceptionLoggerFactory();
            return exceptionLoggerFactory.Create(logger, initParameters, _applicationInformation, mainDispatcher, serializer);
        }

        private void SubscribeToUnhandledException(CadEnvironment cadEnvironment, IConcurrentExceptionLogger exceptionLogger)
        {
            // The handler logs the host's exception object and sets IsHandled, so the host treats
            // the exception as already dealt with.
            cadEnvironment.UnhandledException += (_, args) =>
            {
                Guard.ThrowIf.Argument.IsNull(args, nameof(args));

                var exceptionObject = args.ExceptionObject;
                Guard.ThrowIf.Variable.IsNull(exceptionObject);

                exceptionLogger.Post((Exception)exceptionObject);
                args.IsHandled = true;
            };
        }

        private static void InitializeLifetimeReactors(CadEnvironment cadEnvironment, ILifetime applicationLifetime)
        {
            // The provider keeps the address of this method's own cadEnvironment parameter, so it
            // is valid only inside this call. The using declarations dispose the nested lifetime
            // and then the provider before returning, and after that the provider's getter throws.
            using var env = new DllMainCadEnvironmentProvider(cadEnvironment);

            var regs = ConstantList.Create<IRegistration>(
                new InstanceRegistration<IDllMainLifetimeTag>(env),
                new SingletonRegistration<IDllMainLifetimeTag>(typeof(ApplicationReactorInitializer), isDefault: true));

            using var _ = applicationLifetime.CreateLifetime<IDllMainLifetimeTag>(regs);
        }

        private static void DeinitializeLifetimeReactors(CadEnvironment cadEnvironment, ILifetime applicationLifetime)
        {
            using var env = new DllMainCadEnvironmentProvider(cadEnvironment);

            // This mirrors the initialization path with the deinitializer, under the same rule
            // that the provider is valid only during this call.
            var regs = ConstantList.Create<IRegistration>(
                new InstanceRegistration<IDllMainLifetimeTag>(env),
                new SingletonRegistration<IDllMainLifetimeTag>(typeof(ApplicationReactorDeinitializer), isDefault: true));

            using var _ = applicationLifetime.CreateLifetime<IDllMainLifetimeTag>(regs);
        }

        private static void DeinitializeUiDispatcherManager(ILifetime applicationLifetime)
        {
            // No environment provider is needed here, because the deinitializer only asks for the
            // dispatcher manager controller.
            var regs = ConstantList.Create<IRegistration>(
                new SingletonRegistration<IDllMainLifetimeTag>(typeof(UIDispatcherManagerDeinitializer), isDefault: true));

            using var _ = applicationLifetime.CreateLifetime<IDllMainLifetimeTag>(regs);
        }
    }
}
