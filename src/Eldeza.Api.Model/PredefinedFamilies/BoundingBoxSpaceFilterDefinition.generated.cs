// Generated from the facade IBoundingBoxSpaceFilter (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
// base interfaces that are no families of their own), like the other *.generated.cs definitions here.
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using JetBrains.Annotations;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Model.PredefinedFamilies {
    /// <summary>
    /// The exchange definition of the predefined family "SpaceFilter".
    /// </summary>
    [FamilyDefinitionId("c0198e55-6141-4e42-83de-fbc8550582d8")]
    public sealed class BoundingBoxSpaceFilterDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<BoundingBox3D> BoundingBox { get; } = new ExchangePropertyDescription<BoundingBox3D>("BoundingBox", "Bounding box", @"Space filter", @"");
        public IExchangePropertyDescription<TransformationMatrix> Transformation { get; } = new ExchangePropertyDescription<TransformationMatrix>("Transformation", "Coordinates and orientation", @"Space filter", @"");
        public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", @"Name", @"");
        public BoundingBoxSpaceFilterDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Space filter"; } }
    }
}
