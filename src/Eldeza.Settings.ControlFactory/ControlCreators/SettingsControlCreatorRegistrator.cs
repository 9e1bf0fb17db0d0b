/*
 * Finds every class marked with SettingsControlCreatorAttribute and registers each as a singleton
 * in the application lifetime scope, so the container can supply them as control creators.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.Settings.ControlFactory.ControlCreators;

[CustomRegistrator]
internal sealed class SettingsControlCreatorRegistrator : ICustomRegistrator<IApplicationLifetimeTag>
{
    public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(
        IEldezaTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider);

        return typesProvider.TypesWithAttribute<SettingsControlCreatorAttribute>()
            .ThrowIfNotAssignableTo<IConcurrentSettingsControlCreator>()
            .Select(type => new SingletonRegistration<IApplicationLifetimeTag>(type, true))
            .ToList();
    }
}
