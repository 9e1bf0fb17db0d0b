using System.Collections.Generic;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.DataCache;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments
{
    /// <summary>
    /// The grips of a product instance's drawable families and the draw of a product whose own grip is dragged.
    /// </summary>
    public abstract partial class ProductInstanceViewRepresentation
    {
        /// <summary>
        /// While one of this product's own grips (its id's) is dragged, the product is drawn moved by that grip's
        /// offset, turned into the drawing's model space, and its nested representations get no offsets (they move
        /// with the product). Otherwise the product is drawn at its transformation and the offsets go on to the nested
        /// representations, whose grips they are.
        /// </summary>
        private void GetTransformedGripOffsetsProvider(
            in TransformationMatrixStruct worldToModelTransformation,
            IProductInstanceData productInstanceData,
            GripOffsetsProvider<ICustomGripData> gripOffsetsProvider,
            out TransformationMatrixStruct transformationByGripOffsets,
            out GripOffsetsProvider<ICustomGripData> transformedGripOffsetsProvider)
        {
            Guard.ThrowIf.Argument.IsNull(productInstanceData);

            TransformationMatrixStruct transformation = productInstanceData.Transformation;
            var ownId = Id.AsUntyped();
            foreach (var (grip, offset) in gripOffsetsProvider.GetOffsets(in worldToModelTransformation))
            {
                if (grip.Id.Equals(ownId))
                {
                    var translation = transformation.Translation;
                    transformationByGripOffsets = transformation.WithTranslation(
                        new Position3D(translation.X + offset.X, translation.Y + offset.Y, translation.Z + offset.Z));
                    transformedGripOffsetsProvider = GripOffsetsProvider<ICustomGripData>.Empty;
                    return;
                }
            }

            transformationByGripOffsets = transformation;
            transformedGripOffsetsProvider = gripOffsetsProvider;
        }

        /// <summary>
        /// The custom grips of the given nested representations, each placed by this product's transformation within
        /// the owner's.
        /// </summary>
        private List<ICustomGripData> GetCustomGripsFromRepresentations(
            IEnumerable<IViewRepresentation> representations,
            EntityController entityController,
            in TransformationMatrixStruct ownerTransformation)
        {
            Guard.ThrowIf.Argument.IsNull(representations);

            TransformationMatrix nestedOwnerTransformation = (TransformationMatrix)ownerTransformation * Transformation;
            var grips = new List<ICustomGripData>();
            foreach (var representation in representations)
            {
                grips.AddRange(representation.SubGetCustomGripPoints(entityController, nestedOwnerTransformation));
            }

            return grips;
        }
    }
}
