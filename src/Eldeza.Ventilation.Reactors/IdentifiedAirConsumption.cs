/*
 * Pairs a product instance identifier with its volumetric air consumption as one immutable value.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.HVAC;

namespace Eldeza.Ventilation.Reactors
{
    internal sealed record IdentifiedAirConsumption(ProductInstanceId Id, VolumetricFlow AirConsumption);
}
