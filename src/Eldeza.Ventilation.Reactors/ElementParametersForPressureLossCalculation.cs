/*
 * Carries one element's airflow, speed and per-connection-point areas as inputs for a pressure
 * loss calculation.
 */
using System.Collections.Generic;
using Eldeza.CommonValueObjects;
using Eldeza.HVAC.ValueObjects;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.HVAC;

namespace Eldeza.Ventilation.Reactors;

public readonly record struct ElementParametersForPressureLossCalculation(
    VolumetricFlow AirConsumption,
    Speed Speed,
    IReadOnlyDictionary<ConnectionPointTag, Area> Areas);
