/*
 * Adapts a platform-side context menu to the CAD interop menu interface. Each interop callback
 * turns its raw interop environment into the platform's concurrent environment through the
 * factory, then forwards to the wrapped menu. The menu shown comes from the current selection set,
 * reached through that environment. Command clicks go back to the same wrapped menu by index, so
 * one wrapped menu both builds the items and handles them.
 */
using Eldeza.CadPlatform.MenuCommands;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop;
using Prisarix.CadInterop.EditorContextMenu;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadPlatform.Implementation.MenuCommands;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class CadEditorUIContextMenu : Prisarix.CadInterop.EditorContextMenu.IEditorUIContextMenu
{
    private readonly Eldeza.CadPlatform.MenuCommands.IEditorUIContextMenu _editorUIContextMenu;

    private readonly IConcurrentCadEnvironmentFactory _environmentFactory;

    public CadEditorUIContextMenu(Eldeza.CadPlatform.MenuCommands.IEditorUIContextMenu editorUIContextMenu, IConcurrentCadEnvironmentFactory environmentFactory)
    {
        Guard.ThrowIf.Argument.IsNull(editorUIContextMenu, "editorUIContextMenu");
        Guard.ThrowIf.Argument.IsNull(environmentFactory, "environmentFactory");

        _editorUIContextMenu = editorUIContextMenu;
        _environmentFactory = environmentFactory;
    }

    /// <summary>
    /// The environment is converted anew on every call and not cached, because each callback brings
    /// its own interop environment.
    /// </summary>
    public IContextMenu GetContextMenu(Prisarix.CadInterop.CadEnvironment environment, ObjectId[] objIds)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(environment.IsInitialized, "environment");

        var env = _environmentFactory.Create(environment);

        return _editorUIContextMenu.GetMenuContextForActualSelectionSet(env);
    }

    /// <summary>
    /// Checks objIds, then hands over to the two-argument overload, so both overloads give the same
    /// menu for the same environment.
    /// </summary>
    public IContextMenu GetContextMenu(Prisarix.CadInterop.CadEnvironment environment, ObjectId[] objIds,
        FullSubentityPath[][] fullSubentPaths)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(environment.IsInitialized, "environment");
        Guard.ThrowIf.Argument.IsNull(objIds, "objIds");

        return GetContextMenu(environment, objIds);
    }

    /// <summary>
    /// cmdIndex is passed on unchanged; its meaning belongs to the wrapped menu that built the
    /// items.
    /// </summary>
    public void OnCommand(Prisarix.CadInterop.CadEnvironment environment, uint cmdIndex)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(environment.IsInitialized, "environment");

        var env = _environmentFactory.Create(environment);

        _editorUIContextMenu.OnCommand(env, cmdIndex);
    }
}
