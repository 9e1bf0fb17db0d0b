/*
 * Scans the types supplied by the types provider. For each type carrying TAttribute, it turns the
 * attribute into a project command description through the subclass's conversion and registers a
 * new dummy command provider instance for the application lifetime scope. Types without the
 * attribute are skipped, so the list may be empty.
 */
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.LifetimeScopes;
using System.Reflection;

namespace Eldeza.CadCommands.Implementation.Project
{
    internal abstract class DummyCommandTypeRegistratorBase<TAttribute> : ICustomRegistrator<IApplicationLifetimeTag>
        where TAttribute : Attribute
    {
        public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
        {
            Guard.ThrowIf.Argument.IsNull(typesProvider);

            var registrations = new List<IRegistration<IApplicationLifetimeTag>>();

            foreach (var type in typesProvider.Types)
            {
                // GetCustomAttribute throws AmbiguousMatchException if a type carries more than
                // one TAttribute.
                var attribute = type.GetCustomAttribute<TAttribute>();
                if (attribute is not null)
                {
                    var description = ToProjectCadCommandDescription(attribute);

                    var registration =
                        new InstanceRegistration<IApplicationLifetimeTag>(
                            new ConcurrentProjectDummyCadCommandProvider(description));

                    registrations.Add(registration);
                }
            }

            return registrations;
        }

        protected abstract ProjectCadCommandDescription ToProjectCadCommandDescription(TAttribute commandAttribute);
    }
}
