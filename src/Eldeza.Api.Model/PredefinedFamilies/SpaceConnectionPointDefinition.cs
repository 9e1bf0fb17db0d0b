/*
 * Describes a connection point family by profile, width, height and alignment slot count, all
 * grouped under "Connection". It has the same four descriptions as SpaceConnectionDefinition but
 * no Transformation or Name, and it shares that class's display name "Connection", so only the
 * identifier tells the two apart.
 */
using Prisarix.Common.ValueObjects.Common;
using PipeProfileType = Eldeza.ModelsRepository.DataProvider.PipeProfileType;

namespace Eldeza.Api.Model.PredefinedFamilies
{
    [
    FamilyDefinitionId("1d5fbf35-58c3-4483-a373-874084088a18")
    ]
    public sealed class SpaceConnectionPointDefinition : FamilyDefinitionBase
    {
        protected override string FamilyName => "Connection";

        /// <summary>
        /// The PipeProfileType here is the DataProvider type selected by the alias above.
        /// </summary>
        public IExchangePropertyDescription<PipeProfileType> Profile { get; } =
            new ExchangePropertyDescription<PipeProfileType>(
                "Profile",
                "Connection point profile",
                "Connection",
                ""
            );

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
        /// A uint, so 0 is the lowest possible count; by its description text, 5 on a square point
        /// is read as 0.
        /// </summary>
        public IExchangePropertyDescription<uint> AlignmentSlotCount { get; } =
            new ExchangePropertyDescription<uint>(
                "AlignmentSlotCount",
                "Alignment slot count",
                "Connection",
                "For square, rectangular and ellipsoidal connection points, only the values 0, 1, 2 make sense. All other values will be perceived by the program as the value 0"
            );

        /// <summary>
        /// Автоматически сгенерированный публичный конструктор.
        /// </summary>
        public SpaceConnectionPointDefinition()
        {
            // Runs after all four descriptions are assigned.
            Initialize();
        }
    }
}
