/*
 * Describes a connection family by profile shape, two Length dimensions, a uint alignment slot
 * count, a TransformationMatrix placement and a name. Its first four descriptions match
 * SpaceConnectionPointDefinition key for key, and the two extra ones go to the "Graphic element"
 * and "Name" groups. The constructor calls Initialize after all six initializers have run.
 */
using Prisarix.Common.ValueObjects.Common;
using PipeProfileType = Eldeza.ModelsRepository.DataProvider.PipeProfileType;

namespace Eldeza.Api.Model.PredefinedFamilies
{
    /// <summary>
    /// Fixed identifier, distinct from SpaceConnectionPointDefinition's even though both use the
    /// display name "Connection".
    /// </summary>
    [
    FamilyDefinitionId("8c33ceba-60d8-42fd-b06b-e6b1bc699e53")
    ]
    public sealed class SpaceConnectionDefinition : FamilyDefinitionBase
    {
        protected override string FamilyName => "Connection";

        /// <summary>
        /// PipeProfileType resolves to the DataProvider type through the alias at the top of the
        /// file.
        /// </summary>
        public IExchangePropertyDescription<PipeProfileType> Profile { get; } =
            new ExchangePropertyDescription<PipeProfileType>(
                "Profile",
                "Connection point profile",
                "Connection",
                ""
            );

        /// <summary>
        /// Width and Height are both Length values in the "Connection" group.
        /// </summary>
        public IExchangePropertyDescription<Length> Width { get; } =
            new ExchangePropertyDescription<Length>(
                "Width",
                "Height",
                "Connection",
                ""
            );

        public IExchangePropertyDescription<Length> Height { get; } =
            new ExchangePropertyDescription<Length>(
                "Height",
                "Width",
                "Connection",
                ""
            );

        /// <summary>
        /// Stored as uint, so negative counts cannot be expressed, and per its description text a
        /// value such as 3 on a rectangular point acts as 0.
        /// </summary>
        public IExchangePropertyDescription<uint> AlignmentSlotCount { get; } =
            new ExchangePropertyDescription<uint>(
                "AlignmentSlotCount",
                "Alignment slot count",
                "Connection",
                "For square, rectangular and ellipsoidal connection points, only the values 0, 1, 2 make sense. All other values will be perceived by the program as the value 0"
            );

        /// <summary>
        /// Placement of the connection in space, which the point variant does not carry.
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
        public SpaceConnectionDefinition()
        {
            // Runs after all six initializers have assigned their descriptions.
            Initialize();
        }
    }
}
