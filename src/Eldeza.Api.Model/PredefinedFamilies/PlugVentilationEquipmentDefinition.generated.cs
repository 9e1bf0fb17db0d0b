/*
 * Describes a ventilation plug family with an EquivalentDiameter Length under "Ventilation plug"
 * and a Transformation under "Graphic element", both created before the constructor calls
 * Initialize.
 */
namespace Eldeza.Api.Model.PredefinedFamilies {
    [FamilyDefinitionId("57130bbc-78e5-4886-b566-e3d111bb6609")]
    public sealed class PlugVentilationEquipmentDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<Prisarix.Common.ValueObjects.Common.Length> EquivalentDiameter { get; } = new ExchangePropertyDescription<Prisarix.Common.ValueObjects.Common.Length>("EquivalentDiameter", "Equivalent diameter", @"Ventilation plug", @"");
        public IExchangePropertyDescription<Prisarix.Common.ValueObjects.Common.TransformationMatrix> Transformation { get; } = new ExchangePropertyDescription<Prisarix.Common.ValueObjects.Common.TransformationMatrix>("Transformation", "Coordinates and orientation", @"Graphic element", @"");
        public PlugVentilationEquipmentDefinition() { Initialize(); }
        /// <summary>
        /// The returned name is the same text as the group of EquivalentDiameter.
        /// </summary>
        protected override string FamilyName { get { return @"Ventilation plug"; } }
    }
}
