// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host services a custom entity draws with.
using Prisarix.CadInterop.Objects.Primitives.MText;
using Prisarix.CadInterop.ParametricModeling;
using Prisarix.CadInterop.Services;

namespace Prisarix.CadInterop.Objects.CustomObjects
{
    /// <summary>
    /// The host's services handed to a custom entity's draw and grip calls.
    /// </summary>
    public readonly struct GraphicController
    {
        public GraphicController(CadApplication application)
        {
            OpenCadObjectService = application.OpenCadObjectService;
            DatabaseOpener = application.DocManager;
            PartsManipulator = application.Mc3DPartsManipulator;
            DatabaseProvider = application.CadDatabaseProvider;
            FlattenService = application.McFlattenService;
            MTextCreator = new MTextCreator();
        }

        /// <summary>
        /// The services of a command's environment, for a draw the plug-in runs itself (an export).
        /// </summary>
        public GraphicController(OpenCadObjectService openCadObjectService, DocManager databaseOpener, Mc3DPartsManipulator partsManipulator,
            CadDatabaseProvider databaseProvider, McFlattenService flattenService)
        {
            OpenCadObjectService = openCadObjectService;
            DatabaseOpener = databaseOpener;
            PartsManipulator = partsManipulator;
            DatabaseProvider = databaseProvider;
            FlattenService = flattenService;
            MTextCreator = new MTextCreator();
        }

        public OpenCadObjectService OpenCadObjectService { get; }

        public DocManager DatabaseOpener { get; }

        public Mc3DPartsManipulator PartsManipulator { get; }

        public CadDatabaseProvider DatabaseProvider { get; }

        public McFlattenService FlattenService { get; }

        /// <summary>
        /// The host's multi-line text factory.
        /// </summary>
        public IMTextCreator MTextCreator { get; }
    }
}
