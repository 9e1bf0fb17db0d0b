// Generated from the facade ITraceSurfaceIncutPoints (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
// base interfaces that are no families of their own), like the other *.generated.cs definitions here.
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.BasicData.Properties;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.Api.Model.PredefinedFamilies {
    /// <summary>
    /// The exchange definition of the predefined family "TraceSurfaceIncutPoints".
    /// </summary>
    [FamilyDefinitionId("3b1836d5-18dd-4235-ab29-713d9b57ea9f")]
    public sealed class TraceSurfaceIncutPointsDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<SurfaceIncutPoints> TraceSurfaceIncutPoints { get; } = new ExchangePropertyDescription<SurfaceIncutPoints>("TraceSurfaceIncutPoints", "Trace surface incut points", @"Trace surface incut points", @"");
        public TraceSurfaceIncutPointsDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Trace surface incut points"; } }
    }
}
