// Generated from the facade ITraceGraphicSymbol (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
// base interfaces that are no families of their own), like the other *.generated.cs definitions here.
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Common.Enums;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.BasicData.Properties;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Prisarix.Common.ValueObjects.Common;
using System.Collections.Generic;

namespace Eldeza.Api.Model.PredefinedFamilies {
    /// <summary>
    /// The exchange definition of the predefined family "GraphicSymbol".
    /// </summary>
    [FamilyDefinitionId("f7b2d926-318e-45b2-9b34-dc83ac5d108c")]
    public sealed class TraceGraphicSymbolDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<LineType> LineType { get; } = new ExchangePropertyDescription<LineType>("LineType", "Line type", @"Graphic symbol", @"");
        public IExchangePropertyDescription<IReadOnlyList<Position3D>> OffsetPoints { get; } = new ExchangePropertyDescription<IReadOnlyList<Position3D>>("OffsetPoints", "Offset points", @"Graphic symbol", @"");
        public IExchangePropertyDescription<ProductInstanceId> HiddenModelObject { get; } = new ExchangePropertyDescription<ProductInstanceId>("HiddenModelObject", "Hidden object", @"Hidden object", @"");
        public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", @"Name", @"");
        public TraceGraphicSymbolDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Graphic symbol"; } }
    }
}
