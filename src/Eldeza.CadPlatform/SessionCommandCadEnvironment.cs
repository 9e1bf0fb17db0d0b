/*
 * Gives one command session most of the CadEnvironment services plus a DocumentCloser. It holds a
 * CadEnvironment obtained from an injected factory and forwards each property to it. The two
 * reactor registers, McTableSnapshots and IsInitialized are not forwarded. Because this is itself
 * a ref struct, it can hold the CadEnvironment ref struct as a field.
 */
using Eldeza.CadPlatform.Jiging;
using Eldeza.CadPlatform.Palettes;
using Eldeza.CadPlatform.Services;

namespace Eldeza.CadPlatform;

/// <summary>
/// Окружение для одной comand-сессии.
/// </summary>
public readonly ref struct SessionCommandCadEnvironment
{
    /// <summary>
    /// Comes from the factory, which decides how the wrapped services are made; on a default
    /// instance of this struct it is a default CadEnvironment.
    /// </summary>
    private readonly CadEnvironment _environment;

    public SessionCommandCadEnvironment(
        Prisarix.CadInterop.CadEnvironment environment,
        IConcurrentCadEnvironmentFactory cadEnvironmentFactory)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(environment.IsInitialized);
        Guard.ThrowIf.Argument.IsNull(cadEnvironmentFactory);

        _environment = cadEnvironmentFactory.Create(environment);
        // Read straight from the host rather than from the factory result, because CadEnvironment
        // has no DocumentCloser.
        DocumentCloser = environment.DocumentCloser;
    }

    public Prisarix.CadInterop.EditorContextMenu.ContextMenuFactory ContextMenuFactory => _environment.ContextMenuFactory;

    public Prisarix.CadInterop.Services.DocManager DocManager => _environment.DocManager;

    public InputManager InputManager => _environment.InputManager;

    public Prisarix.CadInterop.Services.OpenCadObjectService OpenCadObjectService => _environment.OpenCadObjectService;

    public JigFactory JigFactory => _environment.JigFactory;

    public Prisarix.CadInterop.CustomOsnapMode.CustomOsnapActivator CustomOsnapActivator => _environment.CustomOsnapActivator;

    public Prisarix.CadInterop.Services.CurrentDocumentSwitcher CurrentDocumentSwitcher => _environment.CurrentDocumentSwitcher;

    public Prisarix.CadInterop.Services.CadDatabaseProvider CadDatabaseProvider => _environment.CadDatabaseProvider;

    public PaletteSetCachedFactory PaletteSetCachedFactory => _environment.PaletteSetCachedFactory;

    public Prisarix.CadInterop.Services.EntityToMeshConverter EntityToMeshConverter => _environment.EntityToMeshConverter;

    public Prisarix.CadInterop.Services.EnvironmentVariablesManager EnvironmentVariablesManager => _environment.EnvironmentVariablesManager;

    public Prisarix.CadInterop.ParametricModeling.Mc3DPartsManipulator Mc3DPartsManipulator => _environment.Mc3DPartsManipulator;

    public Prisarix.CadInterop.Services.McFlattenService McFlattenService => _environment.McFlattenService;

    public Prisarix.CadInterop.Services.DocumentCloser DocumentCloser { get; }
}
