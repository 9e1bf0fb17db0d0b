/*
 * Immutable record pairing a Speed with a Color; equality compares both.
 */
using Eldeza.CommonValueObjects;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.HVAC.ValueObjects;

public sealed record SpeedColorPair(Speed Speed, Color Color);
