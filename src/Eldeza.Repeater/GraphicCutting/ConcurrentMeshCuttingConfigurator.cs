/*
 * Writes cutting properties onto a graphic product instance so that its static graphic can be cut
 * along a direction. Both public entry points fetch the instance's space graphic model and a
 * static graphic family, then invert the model's transformation. From that inverse they derive a
 * cut direction and a start position, and store a formula for the cut length. One variant works
 * from an axis with repeat parameters and a caller-supplied start offset; the other folds in a
 * linear volume's transformation and uses Meter.Epsilon as the offset. Each variant either sets
 * error to null and returns true, or throws.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.InternationalSystemOfUnits;


namespace Eldeza.Repeater.GraphicCutting
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentMeshCuttingConfigurator : 
        IConcurrentMeshCuttingConfigurator,
        IConcurrentGraphicCuttingConfigurator
    {
        /// <summary>
        /// Failure is reported by exception from the guard or the family lookups, not by returning
        /// false.
        /// </summary>
        public bool TryConfigure(RepositoryWriteAccess access, IProductInstance graphicProductInstance, ProductPredefinedFamily<ILinearVolume> volumeFamily, 
            [MaybeNullWhen(true)] out string error)
        {
            Guard.ThrowIf.Argument.IsNull(graphicProductInstance, nameof(graphicProductInstance));
            var (graphicModel, cutMesh) = GetTransformationAndMesh(graphicProductInstance);
                
            ConfigureMeshForAutoCutting(cutMesh, graphicModel.Facade(), volumeFamily.Facade());
            error = null;
            return true;
        }


        /// <summary>
        /// A null graphic instance or settings object throws from the guard before any property is
        /// written.
        /// </summary>
        public bool TryConfigure(IProductInstance graphicProductInstance, 
            ProductPredefinedFamily<IAxis> axisFamily, ProductPredefinedFamily<IRepeatAlongAxisParameters> repeatParamsFamily, 
            MeshCuttingAdditionalSettings additionalSettings, 
            [MaybeNullWhen(true)] out string error)
        {
            Guard.ThrowIf.Argument.IsNull(graphicProductInstance, nameof(graphicProductInstance));
            Guard.ThrowIf.Argument.IsNull(additionalSettings, nameof(additionalSettings));
            var (graphicModel, cutMesh) = GetTransformationAndMesh(graphicProductInstance);
            
            ConfigureMeshForAutoCutting(cutMesh, graphicModel.Facade(), axisFamily.Facade(), repeatParamsFamily.Facade(), additionalSettings);
            error = null;
            return true;
        }

        /// <summary>
        /// A missing space graphic model makes the family lookup throw, and a missing static
        /// graphic family raises InvalidOperationException.
        /// </summary>
        private static (ProductInstancePredefinedFamily<ISpaceGraphicModel> graphicModel, ProductInstancePredefinedFamily<IStaticGraphicBase> cutMesh) 
            GetTransformationAndMesh(IProductInstance graphicProductInstance)
        {
            var graphicModel = graphicProductInstance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>();
            ProductInstancePredefinedFamily<IStaticGraphicBase>? cutMesh;
            //Выбираем из существующих подклассов первый попавшийся и проставляем свойства в него для того, чтобы обрезать подобъект
            if (!graphicProductInstance.TryGetStaticGraphicsBase(out cutMesh))
            {
                throw new InvalidOperationException($"Single family {typeof(IStaticGraphicBase)} does not exist");
            }
            
            return (graphicModel, cutMesh.Value);
        }
        

        private static void ConfigureMeshForAutoCutting(ProductInstancePredefinedFamily<IStaticGraphicBase> meshFamily, ISpaceGraphicModel meshInstanceGraphicModel, IAxis axisFamily, 
            IRepeatAlongAxisParameters repeatParamsFamily, MeshCuttingAdditionalSettings additionalSettings)
        {
            var invertedMeshTransform = GetInvertedMeshTransform(meshFamily, meshInstanceGraphicModel);
            var cutMeshPropertiesSetter = meshFamily.EditableFacade();
            SetCutDirection(cutMeshPropertiesSetter, invertedMeshTransform);
            // The start is shifted by the caller's offset, and the length is stored as a formula
            // over the axis and repeat parameter families rather than as a fixed value.
            SetCutStart(cutMeshPropertiesSetter, invertedMeshTransform, additionalSettings.CutStartOffset);
            
            //Устанавливаем длину для обрезания
            cutMeshPropertiesSetter.SetFormulaValue(
                spaceMesh => spaceMesh.CutLength,
                axisFamily.AsPresence(),
                repeatParamsFamily.AsPresence(), 
                RepeaterPropertySetter.CutOfSegmentWithoutLinearVolumeExpression());
        }
        
        private static void ConfigureMeshForAutoCutting(ProductInstancePredefinedFamily<IStaticGraphicBase> meshFamily, ISpaceGraphicModel meshInstanceGraphicModel, ILinearVolume volumeFamily)
        {
            var invertedMeshTransform = GetInvertedMeshTransform(meshFamily, meshInstanceGraphicModel);
            // Composing with the volume's transformation makes the direction and start derived
            // below reflect the volume's placement too; the order of the product matters, because
            // matrix multiplication is not commutative.
            invertedMeshTransform *= volumeFamily.Transformation;
            var cutMeshPropertiesSetter = meshFamily.EditableFacade();
            SetCutDirection(cutMeshPropertiesSetter, invertedMeshTransform);
            // A fixed Meter.Epsilon offset moves the start a tiny step past the projected
            // position, and the length formula that follows depends only on the volume family.
            SetCutStart(cutMeshPropertiesSetter, invertedMeshTransform, Meter.Epsilon);
            //Устанавливаем длину для обрезания
            cutMeshPropertiesSetter.SetFormulaValue(
                spaceMesh => spaceMesh.CutLength,
                volumeFamily.AsPresence(),
                RepeaterPropertySetter.CutOfSegmentWithLinearVolumeExpression());
        }

        private static TransformationMatrix GetInvertedMeshTransform(ProductInstancePredefinedFamily<IStaticGraphicBase> meshFamily, ISpaceGraphicModel meshInstanceGraphicModel)
        {
            // The mesh's vertices stand in its graphic model's frame (the static graphic has no transformation of its
            // own), so that transform is inverted, and it must be invertible.
            return meshInstanceGraphicModel.Transformation.Inverse();
        }

        private static void SetCutDirection(IFamilyFacadePropertiesSetter<IStaticGraphicBase> meshPropertiesSetter, TransformationMatrix invertedMeshTransform)
        {
            meshPropertiesSetter.SetProperty(spaceMesh => spaceMesh.CutDirection, invertedMeshTransform.ZAxis);
        }
        
        /// <summary>
        /// The start is the inverse transform's translation projected onto its Z axis, plus the
        /// offset; for example, a Z axis of (0, 0, 1), a translation of (2, 3, 5) and an offset of
        /// 0.1 give 5 + 0.1 = 5.1.
        /// </summary>
        private static void SetCutStart(IFamilyFacadePropertiesSetter<IStaticGraphicBase> meshPropertiesSetter, TransformationMatrix invertedMeshTransform, Meter cutStartOffset)
        {
            //Устанавливаем начало обрезания
            meshPropertiesSetter.SetProperty(spaceMesh => spaceMesh.CutStart, PositionAlongVector(invertedMeshTransform.ZAxis, invertedMeshTransform.Translation) + cutStartOffset);
        }

        /// <summary>
        /// Dot product of the vector and the point's coordinates; for a unit vector this is the
        /// signed distance of the point along it.
        /// </summary>
        private static Meter PositionAlongVector(Vector3 vector, Position3D point)
        {
            return vector.X * point.X + vector.Y * point.Y + vector.Z * point.Z;
        }
    }
}
