/*
 * Describes a sphere family by a Length radius, a TransformationMatrix placement and a name, in
 * the same layout as the grip and cube definitions.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Model.PredefinedFamilies
{
    [
    FamilyDefinitionId("6ad8fc1b-4441-49ef-80e3-088150b23677")
    ]
    public sealed class SpaceSphereDefinition : FamilyDefinitionBase
    {
        protected override string FamilyName => "Sphere";

        /// <summary>
        /// The only size value; there is no separate centre description, so Transformation is the
        /// sole placement data.
        /// </summary>
        public IExchangePropertyDescription<Length> Radius { get; } =
            new ExchangePropertyDescription<Length>(
                "Radius",
                "Radius",
                "Sphere",
                ""
            );

        /// <summary>
        /// Placement grouped under "Graphic element", as in the other graphic definitions.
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
        public SpaceSphereDefinition()
        {
            // Runs after all three initializers have assigned their descriptions.
            Initialize();
        }
    }
}
