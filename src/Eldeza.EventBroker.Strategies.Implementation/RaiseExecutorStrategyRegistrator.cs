using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container;
using Eldeza.Container;
using Eldeza.Container.Registration;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Eldeza.EventBroker.Strategies.Implementation;

/// <summary>
/// Registers every class marked with RaiseExecutorStrategyAttribute as a singleton, together with
/// a provider that pairs it with its marker interface, as PublishStrategyRegistrator does for the
/// publish strategies; subscribers pick their executor by that marker.
/// </summary>
[CustomRegistrator]
public sealed class RaiseExecutorStrategyRegistrator : ICustomRegistrator<IApplicationLifetimeTag>
{
  public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
  {
    Guard.ThrowIf.Argument.IsNull(typesProvider);

    var registrations = new List<IRegistration<IApplicationLifetimeTag>>();

    foreach (var type in typesProvider.Types)
    {
      var attribute = type.GetCustomAttribute<RaiseExecutorStrategyAttribute>();
      if (attribute is null)
      {
        continue;
      }

      registrations.Add(new AsSelfSingletonRegistration<IApplicationLifetimeTag>(type, true));

      var providerType = typeof(ConcurrentRaiseExecutorStrategyProvider<>).MakeGenericType(type);
      var markerDependency = new CustomDependency<Type>(attribute.MarkerInterface);
      registrations.Add(new RegistrationWithCustomDependencies<IApplicationLifetimeTag>(providerType, new[] { markerDependency }, true));
    }

    return registrations;
  }
}
