/*
 * Turns every type that the types provider reports as carrying
 * CommonInstanceFamilyDataBuilderAttribute into a per-request registration in the project lifetime
 * scope, after the chain checks those types against ICommonInstanceFamilyDataBuilder.
 */
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Guard;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.CommonPass;

/// <summary>
/// A custom registrator of classes marked with <see cref="CommonInstanceFamilyDataBuilderAttribute"/>.
/// </summary>
[CustomRegistrator]
internal sealed class CommonInstanceFamilyDataBuilderRegistrator : ICustomRegistrator<IProjectLifetimeTag>
{
    /// <inheritdoc/>
    public IReadOnlyList<IRegistration<IProjectLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
    {
        ThrowIf.Argument.IsNull(typesProvider);

        // ToList runs the whole chain at once, so the check and the registrations all happen
        // during this call and a fixed list is returned.
        return typesProvider
            .TypesWithAttribute<CommonInstanceFamilyDataBuilderAttribute>()
            .ThrowIfNotAssignableTo<ICommonInstanceFamilyDataBuilder>()
            .Select(type => new PerRequestRegistration<IProjectLifetimeTag>(type))
            .ToList();
    }
}
