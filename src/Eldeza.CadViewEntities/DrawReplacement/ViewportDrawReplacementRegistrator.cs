/*
 * Registers every type marked with ViewportReplacementAttribute as a per-request service in the
 * project lifetime scope. Each type is first checked for assignability to
 * IViewportDrawReplacement, and the check throws if it fails.
 */
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadViewEntities.DrawReplacement
{
    [CustomRegistrator]
    internal sealed class ViewportDrawReplacementRegistrator : ICustomRegistrator<IProjectLifetimeTag>
    {
        public IReadOnlyList<IRegistration<IProjectLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
        {
            Guard.ThrowIf.Argument.IsNull(typesProvider);

            return typesProvider
                .TypesWithAttribute<ViewportReplacementAttribute>()
                .ThrowIfNotAssignableTo<IViewportDrawReplacement>()
                .Select(t => new PerRequestRegistration<IProjectLifetimeTag>(t))
                .ToList();
        }
    }

    /// <summary>
    /// Inherited = false, so a class that derives from a marked class is not picked up unless it is
    /// marked itself.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ViewportReplacementAttribute : Attribute
    {
    }
}
