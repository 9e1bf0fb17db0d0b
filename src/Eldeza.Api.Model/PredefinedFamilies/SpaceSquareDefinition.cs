/*
 * Describes a family displayed as "Cube", with a Length side length, a TransformationMatrix
 * placement and a name, in the same layout as the grip and sphere definitions.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Model.PredefinedFamilies
{
    [
    FamilyDefinitionId("e1fea4e6-81c8-486c-afa1-481c6b077f3a")
    ]
    public sealed class SpaceSquareDefinition : FamilyDefinitionBase
    {
        protected override string FamilyName => "Cube";

        /// <summary>
        /// A single side length and the only size value, grouped under "Cube".
        /// </summary>
        public IExchangePropertyDescription<Length> SideLength { get; } =
            new ExchangePropertyDescription<Length>(
                "SideLength",
                "Side length",
                "Cube",
                ""
            );

        /// <summary>
        /// Placement grouped under "Graphic element", shared in form with the other graphic
        /// definitions.
        /// </summary>
        public IExchangePropertyDescription<TransformationMatrix> Transformation { get; } =
            new ExchangePropertyDescription<TransformationMatrix>(
                "Transformation",
                "Coordinates and orientation",
                "Graphic element",
                ""
            );

        public IExchangePropertyDescription<string> Name { get; } =
            new ExchangePropertyDescription<string>(
                "Name",
                "Name",
                "Name",
                ""
            );

        /// <summary>
        /// Автоматически сгенерированный публичный конструктор.
        /// </summary>
        public SpaceSquareDefinition()
        {
            // Runs after all three initializers have assigned their descriptions.
            Initialize();
        }
    }
}
