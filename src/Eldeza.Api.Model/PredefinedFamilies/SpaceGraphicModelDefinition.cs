/*
 * Describes the model coordinate system family with one TransformationMatrix description, grouped
 * under "Model coordinate system" instead of the "Graphic element" group that other Transformation
 * descriptions use.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Model.PredefinedFamilies
{
    [
    FamilyDefinitionId("189d9f58-40b9-46a8-8221-317631fcfafe")
    ]
    public sealed class SpaceGraphicModelDefinition : FamilyDefinitionBase
    {
        protected override string FamilyName => "Model coordinate system";

        public IExchangePropertyDescription<TransformationMatrix> Transformation { get; } =
            new ExchangePropertyDescription<TransformationMatrix>(
                "Transformation",
                "Coordinates and orientation",
                "Model coordinate system",
                ""
            );

        /// <summary>
        /// Автоматически сгенерированный публичный конструктор.
        /// </summary>
        public SpaceGraphicModelDefinition()
        {
            // The single initializer has already run when this call happens.
            Initialize();
        }
    }
}
