// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the running CAD application that owns the host services.
using System;
using Prisarix.CadInterop.CadPalettes;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Context;
using Prisarix.CadInterop.CustomOsnapMode;
using Prisarix.CadInterop.EditorContextMenu;
using Prisarix.CadInterop.Jiging;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.ParametricModeling;
using Prisarix.CadInterop.Reactors.ApplicationReactors;
using Prisarix.CadInterop.Services;

namespace Prisarix.CadInterop
{
    /// <summary>
    /// The host application kept in memory: one instance of every host service, the command table,
    /// the context executor and the command line.
    /// </summary>
    public sealed class CadApplication : IDisposable
    {
        public CadApplication()
        {
            DocManager = new DocManager { Application = this };
            CadCommandManager = new CadCommandManager();
            ProtectionManager = new ProtectionManager();
            ContextExecutor = new CadContextExecutor(this);
            CommandLineManager = new CadCommandLineManager(DocManager);
            OpenCadObjectService = new OpenCadObjectService(this);
        }

        public DocManager DocManager { get; }

        /// <summary>
        /// The host's exit, after its plug-ins are unloaded: every drawing it holds is freed.
        /// </summary>
        public void Dispose() => DocManager.Dispose();

        public CadCommandManager CadCommandManager { get; }

        public ProtectionManager ProtectionManager { get; }

        public CadContextExecutor ContextExecutor { get; }

        public CadCommandLineManager CommandLineManager { get; }

        public ContextMenuFactory ContextMenuFactory { get; } = new();

        public InputManager InputManager { get; } = new();

        public OpenCadObjectService OpenCadObjectService { get; }

        public JigFactory JigFactory => field ??= new(InputManager);

        public CustomOsnapActivator CustomOsnapActivator { get; } = new();

        public CurrentDocumentSwitcher CurrentDocumentSwitcher { get; } = new();

        public CadDatabaseProvider CadDatabaseProvider { get; } = new();

        public CadPaletteManager CadPaletteManager { get; } = new();

        public EntityToMeshConverter EntityToMeshConverter { get; } = new();

        public EnvironmentVariablesManager EnvironmentVariablesManager { get; } = new();

        public Mc3DPartsManipulator Mc3DPartsManipulator { get; } = new();

        public McFlattenService McFlattenService { get; } = new();

        public DbObjectReactorRegister DbObjectReactorRegister { get; } = new();

        public DatabaseReactorRegister DatabaseReactorRegister { get; } = new();

        public DocumentCloser DocumentCloser { get; } = new();

        public CadDbObjectInheritorRegister CadDbObjectInheritorRegister { get; } = new();

        public EditorUIContextMenuManager EditorUIContextMenuManager { get; } = new();

        public CustomOsnapManager CustomOsnapManager { get; } = new();

        public EditorReactorRegistrator EditorReactorRegistrator { get; } = new();

        public DbObjectDeserializationReactorManager DbObjectDeserializationReactorManager { get; } = new();

        public DocManagerReactorRegistrator DocManagerReactorRegistrator { get; } = new();

        public ViewReactorManager ViewReactorManager { get; } = new();

        public QuitReactorRegistrator QuitReactorRegistrator { get; } = new();

        public MouseClickReactorRegistrator MouseClickReactorRegistrator { get; } = new();

        public Reactors.InputContextReactors.InputContextReactorRegister InputContextReactorRegister { get; } = new();

        public Reactors.InputPointMonitoring.InputPointMonitorRegister InputPointMonitorRegister { get; } = new();

        public Reactors.SelectionSetReactor.SelectionSetReactorRegister SelectionSetReactorRegister { get; } = new();

        /// <summary>
        /// Raised when code run by the host throws and nothing caught it.
        /// </summary>
        public event EventHandler<CadUnhandledExceptionEventArgs>? UnhandledException;

        /// <summary>
        /// The host's last-chance handler: offers the error to the subscribers and tells whether one
        /// of them marked it handled.
        /// </summary>
        public bool RaiseUnhandledException(object exceptionObject)
        {
            var args = new CadUnhandledExceptionEventArgs(exceptionObject);
            UnhandledException?.Invoke(this, args);
            return args.IsHandled;
        }

        /// <summary>
        /// The environment the host hands to plug-in code for this application.
        /// </summary>
        public CadEnvironment CreateEnvironment() => new(this);

        /// <summary>The input point filter set on each document.</summary>
        public Reactors.InputPointFiltering.InputPointFilterRegister InputPointFilterRegister { get; } = new();
    }
}
