/*
 * Registers every class marked with AxisRepresentationAttribute in the project lifetime scope, per
 * request, so the creator can receive them as a list of IAxisRepresentation.
 */
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadViewDocuments;

[CustomRegistrator]
internal sealed class AxisRepresentationRegistrator : ICustomRegistrator<IProjectLifetimeTag>
{
    public IReadOnlyList<IRegistration<IProjectLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider);

        // A marked type that is not assignable to IAxisRepresentation makes registration throw
        // instead of being skipped.
        return typesProvider.TypesWithAttribute<AxisRepresentationAttribute>()
            .ThrowIfNotAssignableTo<IAxisRepresentation>()
            .Select(type => new PerRequestRegistration<IProjectLifetimeTag>(type))
            .ToList();
    }
}
