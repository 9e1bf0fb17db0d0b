/*
 * Imports a .3ds file as static display geometry with no parametric models. ImportGraphic runs
 * GetGraphicView through Task.Run and routes the await through ContinueOnCadThread before building
 * the result. GetGraphicView loads the scene and skips meshes without positions. It turns each
 * remaining mesh into a shell entity coloured from its material's diffuse colour, and Rotate
 * flattens the mesh's indexed triangles into metre-based vertices. Cancellation yields an empty
 * result; any other failure shows an error box and also yields an empty result.
 */
using Eldeza.CadCommands;
using Eldeza.CadPlatform.Tasks;
using Eldeza.Container.Attributes;
using Eldeza.CommonValueObjects;
using Eldeza.Core.Wpf;
using Eldeza.GraphicPrimitives.Graphics;
using Eldeza.Import.Commands.AddTransformedMeshesCommand;
using Eldeza.Mesh;
using Meshellator;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;
using Prisarix.Common.ValueObjects.Common;
using Nexus;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Eldeza.CadProjectDemo.Commands.ImportGraphic
{
    [GraphicImporter]
    public sealed class GraphicImporterFrom3DS : GraphicImporterBase
    {
        private readonly IModalWindowService _modalWindowService;

        [Localizable(false)]
        private static readonly string[] ListOfSupportedExtensions = {
            ".3ds"
        };

        private static readonly TransformationMatrix RotationMatrix = EulerAngles.From(-Angle.HalfPi, Angle.Zero, Angle.Zero);

        public GraphicImporterFrom3DS(IModalWindowService modalWindowService)
            : base(modalWindowService)
        {
            Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
            _modalWindowService = modalWindowService;
        }

        public override IReadOnlyList<string> SupportedExtensions => ListOfSupportedExtensions;

        public override string FilterMessage => Resources.Strings.From3DSFilesFilter;

        protected override bool IsTranslationNeeded => true;

        protected override async CadTask<GraphicImportResult> ImportGraphic(CadCommandEnvironmentProvider provider, string fileName)
        {
            Guard.ThrowIf.Argument.IsNull(fileName, nameof(fileName));

            try
            {
                // The same source's token is checked once per mesh in GetGraphicView, and the
                // source is also handed to ContinueOnCadThread; the using disposes it when the
                // method leaves.
                using var cancellationTokenSource = new CancellationTokenSource();

                var cancellationToken = cancellationTokenSource.Token;

                var graphicView = await Task.Run(
                    () => GetGraphicView(fileName, cancellationToken),
                    cancellationToken).ContinueOnCadThread(cancellationTokenSource);

                return new GraphicImportResult(graphicView, Array.Empty<ParametricModel>());
            }
            catch (OperationCanceledException)
            {
                return GraphicImportResult.Empty;
            }
            catch
            {
                // Any other exception, from the loader or from conversion, ends in this message
                // box rather than propagating.
                _modalWindowService.ShowMessageBox(Resources.Strings.FailedToLoad3ds, Resources.Strings.Error);

                return GraphicImportResult.Empty;
            }
        }

        private static TransformedGraphicView GetGraphicView(string fileName, CancellationToken token)
        {
            var scene = MeshellatorLoader.ImportFromFile(fileName);

            var allMeshEdges = ConstantList.CreateBuilder<TransformedShellEntity>(0);

            // Meshes with zero positions never reach Rotate, so no empty shell entity is produced.
            foreach(var mesh in scene.Meshes.Where(m => m.Positions.Count > 0))
            {
                // Cancellation is only seen between meshes; a mesh already being converted is
                // finished first.
                token.ThrowIfCancellationRequested();

                var diffusedColor = mesh.Material.DiffuseColor;
                // Alpha is fixed at 1, so any material transparency is dropped.
                var color = Color.FromSRgbf(diffusedColor.R, diffusedColor.G, diffusedColor.B, 1f);

                // Vertices are already converted to metres, so each entity gets an identity
                // transform.
                var shellEntity = new TransformedShellEntity(new ShellEntity(Rotate(mesh), color), TransformationMatrix.Identity);

                allMeshEdges.Add(shellEntity);
            }

            return new TransformedGraphicView(allMeshEdges.MoveToConstant());
        }

        private static Position3D ConvertPoint(Point3D point)
        {
            // Each coordinate is read as millimetres, e.g. X = 1500 becomes 1.5 m.
            return new Position3D(
                Meter.FromMillimeter(point.X),
                Meter.FromMillimeter(point.Y),
                Meter.FromMillimeter(point.Z));
        }

        private static Eldeza.Mesh.Mesh Rotate(Meshellator.Mesh mesh)
        {
            // Every index yields its own vertex, so shared corners are duplicated; indices
            // 0,1,2,2,1,3 give six vertices for two triangles.
            var allVertexInMeters = mesh.Indices
                .Select(index => ConvertPoint(mesh.Positions[index]))
                .ToList();

            // The traversal is built from the vertex count alone, which relies on the flat list
            // holding consecutive three-point faces in index order.
            return new Eldeza.Mesh.Mesh(allVertexInMeters, VertexTraversalBuilder.CreateFrom3PointsFaces(allVertexInMeters.Count));
        }
    }
}
