// Generated from the facade IClassification (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
// base interfaces that are no families of their own), like the other *.generated.cs definitions here.
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ObjectsClassification;
using JetBrains.Annotations;

namespace Eldeza.Api.Model.PredefinedFamilies {
    /// <summary>
    /// The exchange definition of the predefined family "Classification".
    /// </summary>
    [FamilyDefinitionId("2da9fc67-c64a-471a-b65c-fe7aa62e3d98")]
    public sealed class ClassificationDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<Classification> Classification { get; } = new ExchangePropertyDescription<Classification>("Classification", "Classification", @"Classification", @"");
        public IExchangePropertyDescription<Discipline> Discipline { get; } = new ExchangePropertyDescription<Discipline>("Discipline", "Discipline", @"Classification", @"");
        public ClassificationDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Classification"; } }
    }
}
