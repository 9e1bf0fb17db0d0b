// Generated from the facade IColorByVelocity (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
// base interfaces that are no families of their own), like the other *.generated.cs definitions here.
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using JetBrains.Annotations;

namespace Eldeza.Api.Model.PredefinedFamilies {
    /// <summary>
    /// The exchange definition of the predefined family "Color".
    /// </summary>
    [FamilyDefinitionId("e24523e0-d94e-4c5f-90b2-d13f971a4594")]
    public sealed class ColorByVelocityDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<Color> Color { get; } = new ExchangePropertyDescription<Color>("Color", "Color", @"Color", @"");
        public ColorByVelocityDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Color"; } }
    }
}
