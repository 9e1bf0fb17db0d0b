/*
 * Describes a mesh graphics family as raw geometry plus display and cut settings: an int list of
 * faces, a list of Position3D vertices, a color, a cut direction with start and length, a
 * placement matrix and a name. It has the same descriptions as StaticGraphicDefinition plus Name,
 * and it shares the display name "Graphics" with that class and with the compressible variant, so
 * only the identifier separates them.
 */
using System.Collections.Generic;

using Eldeza.CommonValueObjects;

using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Model.PredefinedFamilies
{
    [
    FamilyDefinitionId("768848ea-d505-40df-80a4-cb758dd48a1a")
    ]
    public sealed class SpaceMeshDefinition : FamilyDefinitionBase
    {
        protected override string FamilyName => "Graphics";

        /// <summary>
        /// A flat IReadOnlyList&lt;int&gt;; this description does not fix how the integers group
        /// into faces.
        /// </summary>
        public IExchangePropertyDescription<IReadOnlyList<int>> Faces { get; } =
            new ExchangePropertyDescription<IReadOnlyList<int>>(
                "Faces",
                "Faces",
                "Graphics",
                ""
            );

        /// <summary>
        /// The vertex positions are a list kept separate from Faces and from the placement held in
        /// Transformation.
        /// </summary>
        public IExchangePropertyDescription<IReadOnlyList<Position3D>> Vertices { get; } =
            new ExchangePropertyDescription<IReadOnlyList<Position3D>>(
                "Vertices",
                "Vertices",
                "Graphics",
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
        /// Placement of the whole mesh, held separately from the vertex coordinates.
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
        public SpaceMeshDefinition()
        {
            // Runs after all eight initializers have assigned their descriptions.
            Initialize();
        }
    }
}
