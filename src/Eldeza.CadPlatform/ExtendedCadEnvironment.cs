/*
 * Exposes a second set of host services, mostly registrars and managers for reactors, commands,
 * custom objects, context menus and object snaps, all taken from a
 * Prisarix.CadInterop.CadEnvironment. Unlike CadEnvironment it wraps nothing and has no
 * IsInitialized flag, so nothing marks a default instance as unbuilt.
 */
using JetBrains.Annotations;

namespace Eldeza.CadPlatform;

/// <inheritdoc cref="Prisarix.CadInterop.CadEnvironment" />
[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public readonly ref struct ExtendedCadEnvironment
{
    public ExtendedCadEnvironment(Prisarix.CadInterop.CadEnvironment environment)
    {
        // Rejecting a default host struct is the only check here; each of the eleven services
        // below is assigned as is, without a null test.
        Guard.ThrowIf.Argument.IsStructNotInitialized(environment.IsInitialized);

        ProtectionManager = environment.ProtectionManager;
        CadCommandManager = environment.CadCommandManager;
        CadDbObjectInheritorRegister = environment.CadDbObjectInheritorRegister;
        EditorUIContextMenuManager = environment.EditorUIContextMenuManager;
        CustomOsnapManager = environment.CustomOsnapManager;
        EditorReactorRegistrator = environment.EditorReactorRegistrator;
        DbObjectDeserializationReactorManager = environment.DbObjectDeserializationReactorManager;
        DocManagerReactorRegistrator = environment.DocManagerReactorRegistrator;
        ViewReactorManager = environment.ViewReactorManager;
        QuitReactorRegistrator = environment.QuitReactorRegistrator;
        MouseClickReactorRegistrator = environment.MouseClickReactorRegistrator;
    }

    public Prisarix.CadInterop.Services.ProtectionManager ProtectionManager { get; }

    public Prisarix.CadInterop.Commands.CadCommandManager CadCommandManager { get; }

    public Prisarix.CadInterop.Objects.CustomObjects.CadDbObjectInheritorRegister CadDbObjectInheritorRegister { get; }

    public Prisarix.CadInterop.EditorContextMenu.EditorUIContextMenuManager EditorUIContextMenuManager { get; }

    public Prisarix.CadInterop.CustomOsnapMode.CustomOsnapManager CustomOsnapManager { get; }

    public Prisarix.CadInterop.Reactors.ApplicationReactors.EditorReactorRegistrator EditorReactorRegistrator { get; }

    public Prisarix.CadInterop.Services.DbObjectDeserializationReactorManager DbObjectDeserializationReactorManager { get; }

    public Prisarix.CadInterop.Reactors.ApplicationReactors.DocManagerReactorRegistrator DocManagerReactorRegistrator { get; }

    public Prisarix.CadInterop.Services.ViewReactorManager ViewReactorManager { get; }

    public Prisarix.CadInterop.Reactors.ApplicationReactors.QuitReactorRegistrator QuitReactorRegistrator { get; }

    public Prisarix.CadInterop.Services.MouseClickReactorRegistrator MouseClickReactorRegistrator { get; }
}
