/*
 * Describes a grip family by a Length grip size, a TransformationMatrix placement and a name. It
 * follows the same size, Transformation and Name layout as the sphere and cube definitions, with
 * the same keys, labels and groups for the last two.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Model.PredefinedFamilies
{
    [
    FamilyDefinitionId("ca862b5c-cc13-48b8-9cb1-8fd9d0f88ad4")
    ]
    public sealed class SpaceGripDefinition : FamilyDefinitionBase
    {
        protected override string FamilyName => "Grip";

        /// <summary>
        /// The only size value in the class, a Length grouped under "Grip".
        /// </summary>
        public IExchangePropertyDescription<Length> GripSize { get; } =
            new ExchangePropertyDescription<Length>(
                "GripSize",
                "Grip size",
                "Grip",
                ""
            );

        /// <summary>
        /// Placement of the grip, grouped under "Graphic element" as in the other graphic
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
        public SpaceGripDefinition()
        {
            // Runs after all three initializers have assigned their descriptions.
            Initialize();
        }
    }
}
