// Stand-in for the CAD host's plug-in gate (Eldeza.CadGate): the host-side loader that starts and stops the plug-in.
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Prisarix.CadInterop;

namespace Eldeza.CadGate
{
    /// <summary>
    /// Loads the plug-in's entry type (Eldeza.CadLoader.DllMain) from its assembly, then calls
    /// Configure, Init and, on unload, Uninit, handing in the application's executor, command line
    /// and environment.
    /// </summary>
    public sealed class PluginGate
    {
        public const string EntryTypeName = "Eldeza.CadLoader.DllMain";

        private readonly CadApplication _application;
        private readonly object _dllMain;
        private readonly Type _entryType;

        public PluginGate(CadApplication application, Assembly pluginAssembly)
        {
            _application = application ?? throw new ArgumentNullException(nameof(application));
            ArgumentNullException.ThrowIfNull(pluginAssembly);

            _entryType = pluginAssembly.GetType(EntryTypeName, throwOnError: true)!;
            _dllMain = Activator.CreateInstance(_entryType)!;
        }

        /// <summary>
        /// What Configure returned; null until Configure ran.
        /// </summary>
        public object? Configuration { get; private set; }

        /// <summary>
        /// Runs on the host's main thread, as the real gate does.
        /// </summary>
        public void Configure()
        {
            Configuration = Invoke("Configure");
        }

        public void Init()
        {
            var parameters = new InitParameters(
                CultureInfo.CurrentUICulture.LCID,
                _application.CreateEnvironment(),
                _application.ContextExecutor,
                _application.CommandLineManager);
            Invoke("Init", parameters);
        }

        public void Uninit()
        {
            Invoke("Uninit", new UninitParameters(_application.CreateEnvironment()));
        }

        private object? Invoke(string methodName, params object[] arguments)
        {
            var method = _entryType.GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance)
                         ?? throw new MissingMethodException(EntryTypeName, methodName);
            try
            {
                return method.Invoke(_dllMain, arguments);
            }
            catch (TargetInvocationException exception) when (exception.InnerException is not null)
            {
                ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                throw;
            }
        }
    }
}
