/*
 * Scans for classes carrying WorldDrawReplacementAttribute and turns each into a per-request
 * registration under the project lifetime tag. Any marked type that does not implement
 * IWorldDrawReplacement makes the scan throw.
 */
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

// ReSharper disable once CheckNamespace
namespace Eldeza.CadViewEntities.DrawReplacement
{
    [CustomRegistrator]
    internal sealed class WorldDrawReplacementRegistrator : ICustomRegistrator<IProjectLifetimeTag>
    {
        public IReadOnlyList<IRegistration<IProjectLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
        {
            Guard.ThrowIf.Argument.IsNull(typesProvider);

            return typesProvider
                .TypesWithAttribute<WorldDrawReplacementAttribute>()
                .ThrowIfNotAssignableTo<IWorldDrawReplacement>()
                .Select(t => new PerRequestRegistration<IProjectLifetimeTag>(t))
                .ToList();
        }
    }

    /// <summary>
    /// Because Inherited = false, subclasses of a marked class need their own attribute to be
    /// registered.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class WorldDrawReplacementAttribute : Attribute
    {
    }
}
