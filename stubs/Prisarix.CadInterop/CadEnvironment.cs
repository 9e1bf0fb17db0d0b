// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the environment struct the host passes to plug-in code.
using System;
using Prisarix.CadInterop.CadPalettes;
using Prisarix.CadInterop.Commands;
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
    /// The host services visible to plug-in code during one host call; default(CadEnvironment) is
    /// not initialized.
    /// </summary>
    public readonly struct CadEnvironment
    {
        private readonly CadApplication _application;

        public CadEnvironment(CadApplication application)
        {
            _application = application ?? throw new ArgumentNullException(nameof(application));
        }

        public bool IsInitialized => _application is not null;

        private CadApplication Application => _application ?? throw new InvalidOperationException("The CAD environment is not initialized.");

        public ContextMenuFactory ContextMenuFactory => Application.ContextMenuFactory;

        public DocManager DocManager => Application.DocManager;

        public InputManager InputManager => Application.InputManager;

        public OpenCadObjectService OpenCadObjectService => Application.OpenCadObjectService;

        public JigFactory JigFactory => Application.JigFactory;

        public CustomOsnapActivator CustomOsnapActivator => Application.CustomOsnapActivator;

        public CurrentDocumentSwitcher CurrentDocumentSwitcher => Application.CurrentDocumentSwitcher;

        public CadDatabaseProvider CadDatabaseProvider => Application.CadDatabaseProvider;

        public CadPaletteManager CadPaletteManager => Application.CadPaletteManager;

        public EntityToMeshConverter EntityToMeshConverter => Application.EntityToMeshConverter;

        public EnvironmentVariablesManager EnvironmentVariablesManager => Application.EnvironmentVariablesManager;

        public Mc3DPartsManipulator Mc3DPartsManipulator => Application.Mc3DPartsManipulator;

        public McFlattenService McFlattenService => Application.McFlattenService;

        public DbObjectReactorRegister DbObjectReactorRegister => Application.DbObjectReactorRegister;

        public DatabaseReactorRegister DatabaseReactorRegister => Application.DatabaseReactorRegister;

        public DocumentCloser DocumentCloser => Application.DocumentCloser;

        public ProtectionManager ProtectionManager => Application.ProtectionManager;

        public CadCommandManager CadCommandManager => Application.CadCommandManager;

        public CadDbObjectInheritorRegister CadDbObjectInheritorRegister => Application.CadDbObjectInheritorRegister;

        public EditorUIContextMenuManager EditorUIContextMenuManager => Application.EditorUIContextMenuManager;

        public CustomOsnapManager CustomOsnapManager => Application.CustomOsnapManager;

        public EditorReactorRegistrator EditorReactorRegistrator => Application.EditorReactorRegistrator;

        public DbObjectDeserializationReactorManager DbObjectDeserializationReactorManager => Application.DbObjectDeserializationReactorManager;

        public DocManagerReactorRegistrator DocManagerReactorRegistrator => Application.DocManagerReactorRegistrator;

        public ViewReactorManager ViewReactorManager => Application.ViewReactorManager;

        public QuitReactorRegistrator QuitReactorRegistrator => Application.QuitReactorRegistrator;

        public MouseClickReactorRegistrator MouseClickReactorRegistrator => Application.MouseClickReactorRegistrator;

        public Reactors.InputContextReactors.InputContextReactorRegister InputContextReactorRegister => Application.InputContextReactorRegister;

        public Reactors.InputPointMonitoring.InputPointMonitorRegister InputPointMonitorRegister => Application.InputPointMonitorRegister;

        public Reactors.SelectionSetReactor.SelectionSetReactorRegister SelectionSetReactorRegister => Application.SelectionSetReactorRegister;

        /// <summary>
        /// Subscribes to the application's last-chance error handler.
        /// </summary>
        public event EventHandler<CadUnhandledExceptionEventArgs> UnhandledException
        {
            add => Application.UnhandledException += value;
            remove => Application.UnhandledException -= value;
        }

        /// <summary>The application's input point filter register.</summary>
        public Reactors.InputPointFiltering.InputPointFilterRegister InputPointFilterRegister => Application.InputPointFilterRegister;
    }
}
