using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;

namespace Eldeza.PropertyPage.Gui.PropertyGrid;

/// <summary>
/// Registers every class marked with <see cref="EditorResolverAttribute"/> as an <see cref="IEditorResolver"/>, one
/// instance per request: the editor resolvers the property grids' view models take.
/// </summary>
[CustomRegistrator]
internal sealed class EditorResolverRegistrator : ICustomRegistrator<IApplicationLifetimeTag>
{
    public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));

        return typesProvider
            .TypesWithAttribute<EditorResolverAttribute>()
            .ThrowIfNotAssignableTo<IEditorResolver>()
            .Select(type => new PerRequestRegistration<IApplicationLifetimeTag>(type))
            .ToList();
    }
}
