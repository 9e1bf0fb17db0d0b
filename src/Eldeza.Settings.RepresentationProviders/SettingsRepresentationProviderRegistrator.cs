/*
 * Registers every class marked with the provider attribute in the container under the application
 * lifetime tag. The types provider yields the marked types, and each is checked against
 * IConcurrentSettingsRepresentationProvider. Each then becomes a default singleton registration,
 * while ProvideTreeItem receives a window lifetime on every call.
 */
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Guard;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.Settings.RepresentationProviders
{
  [CustomRegistrator]
  internal sealed class SettingsRepresentationProviderRegistrator : ICustomRegistrator<IApplicationLifetimeTag>
  {
    public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
    {
      Guard.ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));

      // The assignability check comes before Select, so a registration is built only from types
      // that passed through it. isDefault is true on every registration, and ToList materialises
      // the result before it is returned.
      return typesProvider.TypesWithAttribute<SettingsRepresentationProviderAttribute>()
                          .ThrowIfNotAssignableTo<IConcurrentSettingsRepresentationProvider>()
                          .Select(type => (IRegistration<IApplicationLifetimeTag>) new SingletonRegistration<IApplicationLifetimeTag>(type,
                                                                                                                                      isDefault: true))
                          .ToList();
    }
  }
}
