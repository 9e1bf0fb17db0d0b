/*
 * Describes the entry of a ventilation system by system type, maximum air speed, air temperature,
 * equivalent diameter, a speed-to-color table and a placement matrix. The first five are grouped
 * under "Ventilation" and Transformation under "Graphic element", and there is no Name
 * description. The constructor calls Initialize once all six initializers have run.
 */
using System.Collections.Generic;

using Eldeza.HVAC.ValueObjects;

using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.VentilationData;

namespace Eldeza.Api.Model.PredefinedFamilies
{
    [
    FamilyDefinitionId("96355998-2f16-4361-9c4e-a267ae0b855d")
    ]
    public sealed class SystemEnterVentilationEquipmentDefinition : FamilyDefinitionBase
    {
        protected override string FamilyName => "Ventilation system enter";

        /// <summary>
        /// The property and its value type share the name VentilationSystemType.
        /// </summary>
        public IExchangePropertyDescription<VentilationSystemType> VentilationSystemType { get; } =
            new ExchangePropertyDescription<VentilationSystemType>(
                "VentilationSystemType",
                "System type",
                "Ventilation",
                ""
            );

        /// <summary>
        /// Typed as Speed rather than a plain number, so the maximum value carries its quantity
        /// type.
        /// </summary>
        public IExchangePropertyDescription<Speed> VentilationSystemMaxSpeed { get; } =
            new ExchangePropertyDescription<Speed>(
                "VentilationSystemMaxSpeed",
                "Max air speed",
                "Ventilation",
                ""
            );

        /// <summary>
        /// The temperature is a Temperature value, not a bare number.
        /// </summary>
        public IExchangePropertyDescription<Temperature> VentilationSystemAirTemperature { get; } =
            new ExchangePropertyDescription<Temperature>(
                "VentilationSystemAirTemperature",
                "Air temperature",
                "Ventilation",
                ""
            );

        /// <summary>
        /// A Length, the same type used for the connection dimensions.
        /// </summary>
        public IExchangePropertyDescription<Length> EquivalentDiameter { get; } =
            new ExchangePropertyDescription<Length>(
                "EquivalentDiameter",
                "Equivalent diameter",
                "Ventilation",
                ""
            );

        /// <summary>
        /// A read-only list of SpeedColorPair entries that keeps their order; nothing here sorts
        /// them or removes repeated speeds.
        /// </summary>
        public IExchangePropertyDescription<IReadOnlyList<SpeedColorPair>> ColorTable { get; } =
            new ExchangePropertyDescription<IReadOnlyList<SpeedColorPair>>(
                "ColorTable",
                "Color table",
                "Ventilation",
                ""
            );

        public IExchangePropertyDescription<TransformationMatrix> Transformation { get; } =
            new ExchangePropertyDescription<TransformationMatrix>(
                "Transformation",
                "Coordinates and orientation",
                "Graphic element",
                ""
            );

        /// <summary>
        /// Автоматически сгенерированный публичный конструктор.
        /// </summary>
        public SystemEnterVentilationEquipmentDefinition()
        {
            // Runs after all six initializers have assigned their descriptions.
            Initialize();
        }
    }
}
