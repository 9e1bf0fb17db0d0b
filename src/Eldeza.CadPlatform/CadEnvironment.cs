/*
 * Builds a read-only, stack-only bundle of CAD services from a host
 * Prisarix.CadInterop.CadEnvironment. Most services are taken straight from the host, but three
 * are wrapped: the input manager and jig factory go through injected factories, and palette sets
 * get a PaletteSetCachedFactory built over the host palette manager. Only the constructor sets
 * IsInitialized, so a default instance reports false and callers are expected to check it before
 * use. As a ref struct it cannot be stored on the heap, for example in a class field.
 */
using JetBrains.Annotations;
using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.CadPlatform.Jiging;
using Eldeza.CadPlatform.Palettes;
using Eldeza.CadPlatform.Services;

namespace Eldeza.CadPlatform;

/// <inheritdoc cref="Prisarix.CadInterop.CadEnvironment" />
[JetBrains.Annotations.UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
[StructShouldBeCheckedBeforeUse(nameof(IsInitialized))]
public readonly ref struct CadEnvironment
{
    public CadEnvironment(
        Prisarix.CadInterop.CadEnvironment environment,
        IPaletteSetDelegateCachedFactory paletteSetDelegateCachedFactory,
        IInputManagerFactory inputManagerFactory,
        IJigFactoryCreator jigFactoryCreator)
    {
        // Fails fast on a default host struct before any of its services are read.
        Guard.ThrowIf.Argument.IsStructNotInitialized(environment.IsInitialized);
        Guard.ThrowIf.Argument.IsNull(paletteSetDelegateCachedFactory);
        Guard.ThrowIf.Argument.IsNull(inputManagerFactory);
        Guard.ThrowIf.Argument.IsNull(jigFactoryCreator);

        ContextMenuFactory = environment.ContextMenuFactory;
        DocManager = environment.DocManager;
        // InputManager and JigFactory are not the host objects but wrappers that the injected
        // factories build from them.
        InputManager = inputManagerFactory.Create(environment.InputManager);
        OpenCadObjectService = environment.OpenCadObjectService;
        JigFactory = jigFactoryCreator.Create(environment.JigFactory);
        CustomOsnapActivator = environment.CustomOsnapActivator;
        CurrentDocumentSwitcher = environment.CurrentDocumentSwitcher;
        CadDatabaseProvider = environment.CadDatabaseProvider;
        // A new PaletteSetCachedFactory is made for each environment, pairing the host palette
        // manager with the delegate cache passed in.
        PaletteSetCachedFactory = new PaletteSetCachedFactory(environment.CadPaletteManager, paletteSetDelegateCachedFactory);
        EntityToMeshConverter = environment.EntityToMeshConverter;
        EnvironmentVariablesManager = environment.EnvironmentVariablesManager;
        Mc3DPartsManipulator = environment.Mc3DPartsManipulator;
        McFlattenService = environment.McFlattenService;
        DbObjectReactorRegister = environment.DbObjectReactorRegister;
        DatabaseReactorRegister = environment.DatabaseReactorRegister;
        // Set last, after every assignment; default(CadEnvironment) leaves it false, which is what
        // the StructShouldBeCheckedBeforeUse attribute points callers to.
        IsInitialized = true;
    }

    public Prisarix.CadInterop.EditorContextMenu.ContextMenuFactory ContextMenuFactory { get; }

    public Prisarix.CadInterop.Services.DocManager DocManager { get; }

    public InputManager InputManager { get; }

    public Prisarix.CadInterop.Services.OpenCadObjectService OpenCadObjectService { get; }

    public JigFactory JigFactory { get; }

    public Prisarix.CadInterop.CustomOsnapMode.CustomOsnapActivator CustomOsnapActivator { get; }

    public Prisarix.CadInterop.Services.CurrentDocumentSwitcher CurrentDocumentSwitcher { get; }

    public Prisarix.CadInterop.Services.CadDatabaseProvider CadDatabaseProvider { get; }

    public PaletteSetCachedFactory PaletteSetCachedFactory { get; }

    public Prisarix.CadInterop.Services.EntityToMeshConverter EntityToMeshConverter { get; }

    public Prisarix.CadInterop.Services.EnvironmentVariablesManager EnvironmentVariablesManager { get; }

    public Prisarix.CadInterop.ParametricModeling.Mc3DPartsManipulator Mc3DPartsManipulator { get; }

    public Prisarix.CadInterop.Services.McFlattenService McFlattenService { get; }

    public Prisarix.CadInterop.Services.DbObjectReactorRegister DbObjectReactorRegister { get; }

    public Prisarix.CadInterop.Services.DatabaseReactorRegister DatabaseReactorRegister { get; }

    /// <summary>
    /// Captures and applies tables' content in this environment.
    /// </summary>
    public McTableSnapshots McTableSnapshots => new McTableSnapshots(this);

    /// <summary>
    /// True only for instances built by the constructor; on a default instance every property holds
    /// its type's default value.
    /// </summary>
    public bool IsInitialized { get; }
}
