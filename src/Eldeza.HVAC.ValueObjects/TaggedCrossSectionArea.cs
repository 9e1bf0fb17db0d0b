/*
 * Immutable record pairing a cross-section Area with a ConnectionPointTag; equality compares both.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.HVAC.ValueObjects;

public sealed record TaggedCrossSectionArea(Area CrossSectionArea, ConnectionPointTag Tag);
