/*
 * Application-scoped IConcurrentGuidCreator that returns a fresh random Guid from Guid.NewGuid on
 * each call.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.CodeConventions.Attributes;
using System;

namespace Eldeza.ModelsRepository;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
[InterceptorProxy()]
public class ConcurrentGuidCreator : IConcurrentGuidCreator
{
  public Guid NewGuid() => Guid.NewGuid();
}
