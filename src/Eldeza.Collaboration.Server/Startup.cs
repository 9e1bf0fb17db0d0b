/*
 * Configures the web server in three stages. The constructor applies the configured culture to the
 * process. ConfigureServices registers the data folder manager, scans loaded types for
 * server-level registrators, turns their registrations into service descriptors and saves a
 * finisher for each. Configure then runs those finishers against the built provider and assembles
 * the HTTP pipeline. ConfigureServices must run before Configure, and the data folder manager is
 * disposed when the application starts stopping.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Eldeza.AssembliesLoader;
using Eldeza.Collaboration.Server.Formatters;
using Eldeza.Collaboration.ServerDataProvider;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Implementation;
using Eldeza.Core.Container.LifetimeScopes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Formatters;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Eldeza.Container;
using Microsoft.AspNetCore.Mvc;
using Prisarix.Extensions;
using NJsonSchema;

namespace Eldeza.Collaboration.Server
{
    /// <summary>
    ///     Конфигурирует веб-сервер
    /// </summary>
    public sealed class Startup
    {
        #region Constructors

        /// <summary>
        ///     Конфигурирует веб-сервер
        /// </summary>
        /// <param name="configuration">конфигурация</param>
        public Startup(IConfiguration configuration)
        {
            Guard.ThrowIf.Argument.IsNull(configuration, nameof(configuration));

            Configuration = configuration;

            // A missing PreferredCulture key fails the guard below, and a name that is not a known
            // culture makes the CultureInfo constructor throw.
            var preferredCulture = configuration["PreferredCulture"];
            Guard.ThrowIf.Variable.IsNull(preferredCulture, nameof(preferredCulture));

            CultureInfo.CurrentCulture = new CultureInfo(preferredCulture);
            CultureInfo.CurrentUICulture = new CultureInfo(preferredCulture);
            // Setting the defaults as well makes threads that have no culture of their own use the
            // same one.
            CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentUICulture;
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        ///     конфигурация
        /// </summary>
        public IConfiguration Configuration { get; }

        #endregion

        #region Methods

        /// <summary>
        ///     Вызывается средой выполнения. Настраивает контейнер инверсии управления выполнения
        /// </summary>
        /// <param name="services">сервисы</param>
        public void ConfigureServices(IServiceCollection services)
        {
            Guard.ThrowIf.Argument.IsNull(services, nameof(services));

            // Done first and eagerly, so any exception from DataFolderManager surfaces while
            // services are configured, before the server starts listening.
            RegisterDataFolderManagerOrThrow(services);
            CollectServicesForRegistration(services);

            // Registered as singletons so the options setup below can receive them. They are
            // appended after the built-in formatters, which therefore still win for content types
            // that both can handle.
            services.AddSingleton<DataStreamInputFormatter>();
            services.AddSingleton<DataStreamOutputFormatter>();

            services.AddControllers();

            services
                .AddOptions<MvcOptions>()
                .Configure<DataStreamInputFormatter, DataStreamOutputFormatter>(
                    (options, inputFormatter, outputFormatter) =>
                    {
                        options.InputFormatters.Add(inputFormatter);
                        options.OutputFormatters.Add(outputFormatter);
                    });

            services.AddRazorPages();

            services.AddOpenApiDocument(
                s =>
                {
                    // The generated document uses the Swagger 2.0 schema form.
                    s.SchemaSettings.SchemaType = SchemaType.Swagger2;
                });
        }

        /// <summary>
        ///     Вызывается средой выполнения. Используйте для настройки конвейера HTTP - запросов
        /// </summary>
        public void Configure(
            IApplicationBuilder app,
            IWebHostEnvironment env,
            IServiceProvider services,
            IHostApplicationLifetime applicationLifetime)
        {
            Guard.ThrowIf.Argument.IsNull(applicationLifetime, nameof(applicationLifetime));
            Guard.ThrowIf.Argument.IsNull(services, nameof(services));
            Guard.ThrowIf.Argument.IsNull(env, nameof(env));
            Guard.ThrowIf.Argument.IsNull(app, nameof(app));

            // The data folder manager is disposed here because the container does not dispose an
            // instance it was handed ready-made.
            applicationLifetime.ApplicationStopping.Register(OnShutdown);

            // Runs before the pipeline is built, so auto-activated services are created at
            // startup.
            RegisterCollectedServices(services);

            if (env.IsDevelopment())
            {
                app.UseDeveloperExceptionPage();
            }
            else
            {
                app.UseHsts();
            }


            app.UseOpenApi();
            app.UseSwaggerUi();

            app.UseRouting();
            app.UseHttpsRedirection();

            app.UseEndpoints(endpoints =>
            {
                endpoints.MapControllers();
            });
        }

        #endregion

        #region Auxiliary methods

        /// <summary>
        ///     Регистрирует в DI обслуживающего менеджера папки входных данных
        /// </summary>
        /// <param name="services">сервисы</param>
        private void RegisterDataFolderManagerOrThrow(IServiceCollection services)
        {
            _dataFolderManager = new DataFolderManager(Configuration);
            services.AddSingleton<IDataFolderManager>(_dataFolderManager);
        }

        /// <summary>
        ///     Производит сбор сервисов для регистрации. Регистрация выполняется после построения контейнера
        /// </summary>
        private void CollectServicesForRegistration(IServiceCollection services)
        {
            // Assemblies must be loaded before the scan, because only types from loaded assemblies
            // are seen.
            AssembliesLoader.LoadAll();

            var defaultTypesProvider = new EldezaTypesProvider();

            // Keeps concrete registrators for ILifetimeTag and excludes project-scoped ones. Each
            // is created through its parameterless constructor when the foreach below enumerates
            // the query.
            var serverRegistrations = AppDomain.CurrentDomain.GetTypes()
                .Where(t => !t.IsAbstract && typeof(ICustomRegistrator<ILifetimeTag>).IsAssignableFrom(t)
                    && !typeof(ICustomRegistrator<IProjectLifetimeTag>).IsAssignableFrom(t))
                .Select(Activator.CreateInstance)
                .OfType<ICustomRegistrator<ILifetimeTag>>()
                .SelectMany(registrator => registrator.GetRegistrations(defaultTypesProvider));

            var factory = new ServiceCollectionRegistratorBuilderFactory(services);

            var finishers = new List<Action<IServiceProvider>>();

            foreach (var sr in serverRegistrations)
            {
                var builder = sr.Register(factory);
                // The cast holds because the factory only returns this builder type.
                // FinishRegistration is what actually adds the descriptors.
                var finisher = ((ServiceCollectionRegistratorBuilder)builder).FinishRegistration();

                finishers.Add(finisher);
            }

            // Storing the list marks ConfigureServices as done, which Configure checks.
            _configureActions = finishers;
        }

        private IReadOnlyList<Action<IServiceProvider>>? _configureActions;

        /// <summary>
        ///     Регистрирует сервисы, накопленные на этапе конфигурации
        /// </summary>
        /// <param name="services">сервисы</param>
        private void RegisterCollectedServices(IServiceProvider services)
        {
            // Null means ConfigureServices never ran, so no registrations were collected.
            if (_configureActions == null)
            {
                throw new InvalidOperationException(
                    "Call Configure without matching ConfigureServices");
            }

            foreach (var configureAction in _configureActions)
            {
                configureAction(services);
            }
        }

        private DataFolderManager? _dataFolderManager;

        /// <summary>
        ///     Обработчик события ApplicationStopping
        /// </summary>
        private void OnShutdown()
        {
            // Null-conditional because ConfigureServices may not have run.
            _dataFolderManager?.Dispose();
        }

        #endregion
    }
}
