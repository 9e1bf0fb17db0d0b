/*
 * Collects pipeline registrations invalidated from outside, returning and clearing them on
 * request, and signals each invalidation through an event.
 */
namespace Eldeza.DescriptionRouters.PipelineImplementation;

using System;

using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.Pipeline.Building;

internal interface IExternallyInvalidatedRegistrationsStorage {
  ReadOnlyList<IRegistration> GetAndClearChangedRegistrations();

  event EventHandler<EventArgs>? OnRegistrationInvalidated;
}
