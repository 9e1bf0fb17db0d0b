/*
 * Describes a static graphics family as uncompressed geometry, an int face list and a Position3D
 * vertex list, plus placement, color and cut settings. It holds the same descriptions as
 * SpaceMeshDefinition apart from Name, and it shares the display name "Graphics" with that class
 * and with StaticGraphicCompressibleDefinition. The constructor calls Initialize after all seven
 * initializers have run.
 */
using System.Collections.Generic;

using Eldeza.CommonValueObjects;

using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Model.PredefinedFamilies
{
    [
    FamilyDefinitionId("6d682275-d7cd-47d1-9b23-e56defa7b364")
    ]
    public sealed class StaticGraphicDefinition : FamilyDefinitionBase
    {
        protected override string FamilyName => "Graphics";

        /// <summary>
        /// A flat IReadOnlyList&lt;int&gt;; how the integers form faces is not set by this
        /// description.
        /// </summary>
        public IExchangePropertyDescription<IReadOnlyList<int>> Faces { get; } =
            new ExchangePropertyDescription<IReadOnlyList<int>>(
                "Faces",
                "Faces",
                "Graphics",
                ""
            );

        /// <summary>
        /// Vertices are a separate list from Faces, whereas the compressible variant holds both in
        /// one CompressedMesh.
        /// </summary>
        public IExchangePropertyDescription<IReadOnlyList<Position3D>> Vertices { get; } =
            new ExchangePropertyDescription<IReadOnlyList<Position3D>>(
                "Vertices",
                "Vertices",
                "Graphics",
                ""
            );

        /// <summary>
        /// Placement grouped under "Graphic element", held apart from the vertex coordinates.
        /// </summary>
        public IExchangePropertyDescription<TransformationMatrix> Transformation { get; } =
            new ExchangePropertyDescription<TransformationMatrix>(
                "Transformation",
                "Coordinates and orientation",
                "Graphic element",
                ""
            );

        public IExchangePropertyDescription<Color> Color { get; } =
            new ExchangePropertyDescription<Color>(
                "Color",
                "Color",
                "Graphics",
                ""
            );

        /// <summary>
        /// The cut direction is a Vector3 and works together with CutStart, a Meter, and CutLength,
        /// a Distance.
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
        public StaticGraphicDefinition()
        {
            // Runs once all seven descriptions are assigned.
            Initialize();
        }
    }
}
