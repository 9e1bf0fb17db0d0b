/*
 * Describes the view parameters for the space: a projection toggle, a level circle radius and
 * label height, leader arrow and extension line element lengths, and an element highlighting mode.
 * The six descriptions fall into three groups, "View parameters", "Leader parameters" and
 * "Highlighting", which are separate from the "Leader" group used by the leader families. The
 * constructor calls Initialize once all six are assigned.
 */
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Api.Model.PredefinedFamilies
{
    [
    FamilyDefinitionId("6dd4b813-0ee2-4ea0-bbac-dfb46a9be55d")
    ]
    public sealed class SpaceDwgViewParametersDefinition : FamilyDefinitionBase
    {
        protected override string FamilyName => "Space dwg view parameters";

        /// <summary>
        /// The single bool in this class, grouped under "View parameters".
        /// </summary>
        public IExchangePropertyDescription<bool> ShowProjection { get; } =
            new ExchangePropertyDescription<bool>(
                "ShowProjection",
                "Show projection",
                "View parameters",
                ""
            );

        /// <summary>
        /// The key uses the word Storey while the label says "Level", so anything matching by key
        /// needs the Storey spelling.
        /// </summary>
        public IExchangePropertyDescription<Length> CircleStoreyRadius { get; } =
            new ExchangePropertyDescription<Length>(
                "CircleStoreyRadius",
                "Level circle radius",
                "View parameters",
                ""
            );

        public IExchangePropertyDescription<Length> LabelStoreyHeight { get; } =
            new ExchangePropertyDescription<Length>(
                "LabelStoreyHeight",
                "Level label height",
                "View parameters",
                ""
            );

        /// <summary>
        /// These leader lengths are Length values, unlike the Distance indents in the leader
        /// families.
        /// </summary>
        public IExchangePropertyDescription<Length> LeaderArrowLength { get; } =
            new ExchangePropertyDescription<Length>(
                "LeaderArrowLength",
                "Leader arrow length",
                "Leader parameters",
                ""
            );

        public IExchangePropertyDescription<Length> LeaderExtensionLineElementLength { get; } =
            new ExchangePropertyDescription<Length>(
                "LeaderExtensionLineElementLength",
                "Leader extension line element length",
                "Leader parameters",
                ""
            );

        /// <summary>
        /// The property and its value type share the name ElementHighlightingMode, and this is the
        /// only description in the "Highlighting" group.
        /// </summary>
        public IExchangePropertyDescription<ElementHighlightingMode> ElementHighlightingMode { get; } =
            new ExchangePropertyDescription<ElementHighlightingMode>(
                "ElementHighlightingMode",
                "Element highlighting mode",
                "Highlighting",
                ""
            );

        /// <summary>
        /// Автоматически сгенерированный публичный конструктор.
        /// </summary>
        public SpaceDwgViewParametersDefinition()
        {
            // Runs once all six initializers have assigned their descriptions.
            Initialize();
        }
    }
}
