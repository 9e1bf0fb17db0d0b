/*
 * Defines a current level family whose single description, StoreyId, holds an InstanceId under the
 * "Level" group. The property name differs from its label "Current level".
 */
namespace Eldeza.Api.Model.PredefinedFamilies {
    [FamilyDefinitionId("4808982d-5854-4c4d-9a67-f837c66a8d11")]
    public sealed class ProductCurrentLevelDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<Eldeza.ModelsRepository.DataProvider.InstanceId> StoreyId { get; } = new ExchangePropertyDescription<Eldeza.ModelsRepository.DataProvider.InstanceId>("StoreyId", "Current level", @"Level", @"");
        public ProductCurrentLevelDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Current level"; } }
    }
}
