// Generated from the facade IDeprecatedObject (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
// base interfaces that are no families of their own), like the other *.generated.cs definitions here.
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Api.Model.PredefinedFamilies {
    /// <summary>
    /// The exchange definition of the predefined family "DeprecatedObject".
    /// </summary>
    [FamilyDefinitionId("c538e0a0-eb33-4a57-98fe-396f438ebe88")]
    public sealed class DeprecatedObjectDefinition: FamilyDefinitionBase {
        public DeprecatedObjectDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Deprecated object"; } }
    }
}
