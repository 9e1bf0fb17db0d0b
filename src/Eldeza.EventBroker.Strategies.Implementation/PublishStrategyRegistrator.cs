/*
 * Scans the types supplied by the container and, for each one carrying PublishStrategyAttribute,
 * emits two application-lifetime registrations. The first registers the strategy class as a
 * singleton of itself. The second registers a closed ConcurrentPublishStrategyProvider over that
 * class, which gets the attribute's marker interface as a custom Type dependency. Types without
 * the attribute add nothing, so the result can be empty.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container;
using Eldeza.Container;
using Eldeza.Container.Registration;
using Prisarix.Collections.WriteProtected.Constant.List;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Eldeza.EventBroker.Strategies.Implementation;

[CustomRegistrator]
public sealed class PublishStrategyRegistrator : ICustomRegistrator<IApplicationLifetimeTag>
{
  public IReadOnlyList<Eldeza.Container.IRegistration<IApplicationLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
  {
    Guard
      .ThrowIf
      .Argument
      .IsNull(typesProvider);

    var registrationsList = new List<Eldeza.Container.IRegistration<IApplicationLifetimeTag>>();

    foreach (var type in typesProvider.Types)
    {
      var attribute = type.GetCustomAttribute<PublishStrategyAttribute>();
      if (attribute is null)
      {
        continue;
      }

      var classRegistration = new AsSelfSingletonRegistration<IApplicationLifetimeTag>(type, true);
      registrationsList.Add(classRegistration);

      // For example, ConcurrentStraightPublishStrategy yields
      // ConcurrentPublishStrategyProvider<ConcurrentStraightPublishStrategy>, whose constructor
      // takes that strategy and a Type.
      var serviceType = typeof(ConcurrentPublishStrategyProvider<>).MakeGenericType(type);
      var customDependency = new CustomDependency<Type>(attribute.MarkerInterface);
      var registration = new RegistrationWithCustomDependencies<IApplicationLifetimeTag>(serviceType, new[] { customDependency }, true);
      registrationsList.Add(registration);
    }

    return registrationsList;
  }
}
