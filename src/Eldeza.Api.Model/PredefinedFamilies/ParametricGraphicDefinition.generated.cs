/*
 * Describes a parametric graphic family with four descriptions: raw Data as a byte array, a Color
 * and a ParametricGraphicState under "Parametric graphic", and a TransformationMatrix under
 * "Graphic element".
 */
namespace Eldeza.Api.Model.PredefinedFamilies {
    [FamilyDefinitionId("dbe9525e-2be6-4b86-90fe-64c0e3d04c6f")]
    public sealed class ParametricGraphicDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<byte[]> Data { get; } = new ExchangePropertyDescription<byte[]>("Data", "Data", @"Parametric graphic", @"");
        public IExchangePropertyDescription<Eldeza.CommonValueObjects.Color> Color { get; } = new ExchangePropertyDescription<Eldeza.CommonValueObjects.Color>("Color", "Color", @"Parametric graphic", @"");
        public IExchangePropertyDescription<Eldeza.ModelsRepository.DataProvider.ParametricGraphicState> ParametricGraphicState { get; } = new ExchangePropertyDescription<Eldeza.ModelsRepository.DataProvider.ParametricGraphicState>("ParametricGraphicState", "Parametric graphic state", @"Parametric graphic", @"");
        /// <summary>
        /// Transformation has the same name, label and group as in
        /// PlugVentilationEquipmentDefinition, so both families share these description strings.
        /// </summary>
        public IExchangePropertyDescription<Prisarix.Common.ValueObjects.Common.TransformationMatrix> Transformation { get; } = new ExchangePropertyDescription<Prisarix.Common.ValueObjects.Common.TransformationMatrix>("Transformation", "Coordinates and orientation", @"Graphic element", @"");
        public ParametricGraphicDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Parametric graphic"; } }
    }
}
