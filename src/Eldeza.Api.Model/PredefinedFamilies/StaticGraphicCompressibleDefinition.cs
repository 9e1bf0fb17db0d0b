/*
 * Describes a graphics family whose geometry is one CompressedMesh instead of separate face and
 * vertex lists. The Transformation, Color and cut descriptions match StaticGraphicDefinition key
 * for key, and there is no Name description. It shares the display name "Graphics" with the other
 * mesh definitions, so its identifier is what sets it apart.
 */
using Eldeza.CommonValueObjects;
using Eldeza.MeshCompression;

using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Model.PredefinedFamilies
{
    /// <summary>
    /// Fixed identifier, the only thing separating this from the other families displayed as
    /// "Graphics".
    /// </summary>
    [
    FamilyDefinitionId("7d595986-f3ca-4b13-b65e-1122c709ae0f")
    ]
    public sealed class StaticGraphicCompressibleDefinition : FamilyDefinitionBase
    {
        protected override string FamilyName => "Graphics";

        /// <summary>
        /// The whole mesh is held as one CompressedMesh value; this class neither compresses nor
        /// decompresses it.
        /// </summary>
        public IExchangePropertyDescription<CompressedMesh> Mesh { get; } =
            new ExchangePropertyDescription<CompressedMesh>(
                "Mesh",
                "Mesh",
                "Graphics",
                ""
            );

        public IExchangePropertyDescription<TransformationMatrix> Transformation { get; } =
            new ExchangePropertyDescription<TransformationMatrix>(
                "Transformation",
                "Coordinates and orientation",
                "Graphic element",
                ""
            );

        /// <summary>
        /// Color has the same key, label and group as in the uncompressed graphic definitions.
        /// </summary>
        public IExchangePropertyDescription<Color> Color { get; } =
            new ExchangePropertyDescription<Color>(
                "Color",
                "Color",
                "Graphics",
                ""
            );

        /// <summary>
        /// A cut is given by three values of different types: a Vector3 direction, a Meter start
        /// and a Distance length.
        /// </summary>
        public IExchangePropertyDescription<Vector3> CutDirection { get; } =
            new ExchangePropertyDescription<Vector3>(
                "CutDirection",
                "Cutting direction",
                "Cutting",
                ""
            );

        public IExchangePropertyDescription<Meter> CutStart { get; } =
            new ExchangePropertyDescription<Meter>(
                "CutStart",
                "Cut from",
                "Cutting",
                ""
            );

        public IExchangePropertyDescription<Distance> CutLength { get; } =
            new ExchangePropertyDescription<Distance>(
                "CutLength",
                "Cut length",
                "Cutting",
                ""
            );

        /// <summary>
        /// Автоматически сгенерированный публичный конструктор.
        /// </summary>
        public StaticGraphicCompressibleDefinition()
        {
            // Runs after all six initializers have assigned their descriptions.
            Initialize();
        }
    }
}
