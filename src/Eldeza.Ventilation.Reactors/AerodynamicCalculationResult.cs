/*
 * Holds the aerodynamic values computed for one component: air flow, whether that flow was
 * supplied, air speed and an optional minimum cross-section.
 */
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.HVAC;
using System.Collections.Immutable;

namespace Eldeza.Ventilation.Reactors;
public readonly record struct AerodynamicCalculationResult(
    VolumetricFlow AirConsumption, bool IsAirConsumptionEditable, Speed Speed, Area? MinimumAllowableCrossSectionalArea);
