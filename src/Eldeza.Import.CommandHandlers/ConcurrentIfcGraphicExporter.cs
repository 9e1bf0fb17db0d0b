/*
 * Turns a product instance's graphic geometry into shells and attaches them to the parent node's
 * object in the IFC project DTO builder. ExtractGraphicShells checks for static, compressible
 * static and parametric graphic facades. Static ones contribute the head and tail meshes of a mesh
 * cut. Parametric ones contribute the meshes the extractor produces from the instance's evaluated
 * variables. Empty meshes are skipped, and mesh DTOs are requested from the export's
 * GraphicMeshCache. Every shell is built with an identity transformation and is then re-based into
 * the parent's space through the space graphic model's transformation before being handed to the
 * builder.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.GraphicPrimitives.DTO;
using Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Products;
using Eldeza.ParametricModeling;
using Eldeza.Mesh;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;

namespace Eldeza.Import.CommandHandlers
{
	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed class ConcurrentIfcGraphicExporter : IConcurrentIfcGraphicExporter
	{
		/// <summary>
		/// Produces meshes from parametric graphic data. It is the only instance state, so the
		/// exporter itself carries nothing between calls.
		/// </summary>
		private readonly IConcurrentParametricModelExtractor _parametricModelExtractor;

		public ConcurrentIfcGraphicExporter(IConcurrentParametricModelExtractor parametricModelExtractor)
		{
			Guard.ThrowIf.Argument.IsNull(parametricModelExtractor, nameof(parametricModelExtractor));

			_parametricModelExtractor = parametricModelExtractor;
		}

		public void MergeGraphicIntoParent(
			IReadOnlyProductInstance graphicInstance, 
			ISpaceGraphicModel spaceGraphicModel, 
			IfcExportTraverserContext parentContext, 
			IfcExportContext ifcExportContext)
		{
			Guard.ThrowIf.Argument.IsNull(parentContext, nameof(parentContext));
			Guard.ThrowIf.Argument.IsNull(graphicInstance, nameof(graphicInstance));
			Guard.ThrowIf.Argument.IsNull(spaceGraphicModel, nameof(spaceGraphicModel));
			Guard.ThrowIf.Argument.IsNull(ifcExportContext, nameof(ifcExportContext));

			// The shells are still in the graphic's own space here, each with an identity
			// transformation.
			var localSpaceGraphicTransformedShells = ExtractGraphicShells(graphicInstance, ifcExportContext.GraphicMeshCache);

			// Select is lazy, so shells are converted only when TryAddShellsToObject enumerates
			// the sequence, and again on every further enumeration.
			var parentSpaceShells = localSpaceGraphicTransformedShells.Select(localShell =>
				ToParentSpaceShell(localShell, spaceGraphicModel));

			// The shells go onto the parent node's object rather than onto an object for the
			// graphic instance. The Try call's result is not used here.
			ifcExportContext.IfcProjectDtoBuilder.TryAddShellsToObject(parentContext.ParentNodeInstanceId, parentSpaceShells);
		}

		private static TransformedShellEntityDataTransferObject ToParentSpaceShell(
			TransformedShellEntityDataTransferObject localShell, 
			ISpaceGraphicModel spaceGraphicModel)
		{
			// The space model's transformation is the left operand. Every shell from
			// ExtractGraphicShells carries identity, so the product equals
			// spaceGraphicModel.Transformation itself.
			var parentSpaceTransformation = spaceGraphicModel.Transformation * localShell.Transformation.ToTransformation();

			// The shell's mesh and colour are reused unchanged, and only the transformation is
			// replaced.
			return new TransformedShellEntityDataTransferObject(
				localShell.Shell,
				TransformationDataTransferObject.FromTransformation(parentSpaceTransformation));
		}

		private List<TransformedShellEntityDataTransferObject> ExtractGraphicShells(
			IReadOnlyProductInstance graphicInstance,
			IfcExportGraphicMeshCache meshCache)
		{
			var result = new List<TransformedShellEntityDataTransferObject>();

			// The three facade checks are independent, not else-if. An instance exposing several
			// facades gets shells from each, in static, compressible, parametric order. An
			// instance with none yields an empty list and adds no geometry.
			if (graphicInstance.TryGetPredefinedFacade<IStaticGraphic>(out var staticGraphic))
			{
				AddStaticGraphicShells(staticGraphic, staticGraphic.CutMesh(), meshCache, result);
			}

			if (graphicInstance.TryGetPredefinedFacade<IStaticGraphicCompressible>(out var staticGraphicCompressible))
			{
				AddStaticGraphicShells(staticGraphicCompressible, staticGraphicCompressible.CutMesh(), meshCache, result);
			}

			if (graphicInstance.TryGetPredefinedFacade<IParametricGraphic>(out var parametricGraphic))
			{
				AddParametricGraphicShells(
					parametricGraphic, 
					graphicInstance, 
					meshCache, 
					result);
			}

			return result;
		}

		private void AddParametricGraphicShells(
			IParametricGraphic parametricGraphic,
			IReadOnlyProductInstance graphicInstance,
			IfcExportGraphicMeshCache meshCache,
			List<TransformedShellEntityDataTransferObject> shells)
		{
			// Variables are evaluated from the instance's family composition, so two instances of
			// one parametric graphic can yield different meshes.
			var parametricVariables = graphicInstance.AsFamilyComposition().EvaluateParametricGraphicVariables();

			// CancellationToken.None means this conversion cannot be cancelled from the export.
			// The graphic's colour is passed in, and each resulting entity then supplies its own
			// colour.
			var shellEntities = _parametricModelExtractor.ConvertToMeshes(
				CancellationToken.None, 
				parametricGraphic.Data, 
				parametricGraphic.Color, 
				parametricVariables);

			foreach (var shellEntity in shellEntities)
			{
				AddParametricMeshShell(
					shellEntity.Mesh,
					shellEntity.Color,
					TransformationMatrix.Identity,
					meshCache,
					shells);
			}
		}

		private static void AddStaticGraphicShells(
			IStaticGraphicBase graphic,
			Mesh.MeshCutResult meshCutResult,
			IfcExportGraphicMeshCache meshCache,
			List<TransformedShellEntityDataTransferObject> shells)
		{
			// Both halves of the cut use the graphic's single colour. Either half may have no
			// vertices and is then skipped by AddStaticMeshShell.
			AddStaticMeshShell(
				meshCutResult.HeadMesh,
				graphic.Color,
				TransformationMatrix.Identity,
				meshCache,
				shells);

			AddStaticMeshShell(
				meshCutResult.TailMesh,
				graphic.Color,
				TransformationMatrix.Identity,
				meshCache,
				shells);
		}

		private static void AddStaticMeshShell(
			Mesh.Mesh mesh,
			CommonValueObjects.Color color,
			Prisarix.Common.ValueObjects.Common.TransformationMatrix transformation,
			IfcExportGraphicMeshCache meshCache,
			List<TransformedShellEntityDataTransferObject> shells)
		{
			// An empty mesh adds no shell and never reaches the cache.
			if (mesh.Vertices.IsEmpty())
			{
				return;
			}

			var meshDto = meshCache.GetOrCreateStaticGraphicMeshDto(mesh);

			AppendShell(meshDto, color, transformation, shells);
		}

		private static void AddParametricMeshShell(
			Mesh.Mesh mesh,
			CommonValueObjects.Color color,
			Prisarix.Common.ValueObjects.Common.TransformationMatrix transformation,
			IfcExportGraphicMeshCache meshCache,
			List<TransformedShellEntityDataTransferObject> shells)
		{
			if (mesh.Vertices.IsEmpty())
			{
				return;
			}

			// Differs from AddStaticMeshShell only in which cache method supplies the mesh DTO.
			var meshDto = meshCache.GetOrCreateParametricGraphicMeshDto(mesh);

			AppendShell(meshDto, color, transformation, shells);
		}

		private static void AppendShell(
			MeshDataTransferObject meshDto,
			CommonValueObjects.Color color,
			Prisarix.Common.ValueObjects.Common.TransformationMatrix transformation,
			List<TransformedShellEntityDataTransferObject> shells)
		{
			// Pairs the mesh DTO with a colour into a shell, then pairs that shell with its
			// transformation as a DTO before appending.
			var shellDto = new ShellEntityDataTransferObject(meshDto, color);
			var transformationDto = TransformationDataTransferObject.FromTransformation(transformation);

			shells.Add(new TransformedShellEntityDataTransferObject(shellDto, transformationDto));
		}
	}
}
