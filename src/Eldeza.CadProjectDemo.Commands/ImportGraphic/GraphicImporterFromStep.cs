/*
 * Imports .step and .stp files. StepImporterService reads the file inside Task.Run, and each shell
 * entity it returns is converted to the program's own mesh and colour and placed with an identity
 * transform. Vertex coordinates are read as millimetres and converted to metres. Cancellation
 * gives the empty result silently. Any other exception is logged as a warning and shown in an
 * error box, which also gives the empty result. The result never has parametric models.
 */
#nullable enable

using Eldeza.CadCommands;
using Eldeza.CommonValueObjects;
using Eldeza.Core.Wpf;
using Eldeza.Mesh;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Geometry.Objects;
using Prisarix.OpenCascade.Interop;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using Eldeza.CadPlatform.Tasks;

namespace Eldeza.CadProjectDemo.Commands.ImportGraphic;

[GraphicImporter]
public sealed class GraphicImporterFromStep : GraphicImporterBase
{
    private readonly IModalWindowService _modalWindowService;
    private readonly ILogger _logger;

    public GraphicImporterFromStep(IModalWindowService modalWindowService, ILogger logger) : base(modalWindowService)
    {
        Argument.IsNull(logger);
        Argument.IsNull(modalWindowService);
        _modalWindowService = modalWindowService;
        _logger = logger;
    }

    public override IReadOnlyList<string> SupportedExtensions => ListOfSupportedExtensions;

    public override string FilterMessage => Resources.Strings.StepFilesFilter;

    protected override bool IsTranslationNeeded => true;

    protected override async CadTask<GraphicImportResult> ImportGraphic(CadCommandEnvironmentProvider provider,
        string fileName)
    {
        Argument.IsNull(fileName);
        TransformedGraphicView graphicView;

        try
        {
            using var tokenSource = new CancellationTokenSource();
            var token = tokenSource.Token;
            // The same token goes to Task.Run and into GetGraphicView, which also passes it to the
            // importer and checks it before each entity is converted.
            graphicView = await Task.Run(() => GetGraphicView(fileName, token), token).ContinueOnCadThread(tokenSource);
        }
        catch (OperationCanceledException)
        {
            return GraphicImportResult.Empty;
        }
        catch (Exception exception)
        {
            _logger.Warning("Importing from step throws {@Exception}", exception);

            _modalWindowService.ShowMessageBox(Resources.Strings.FailedToLoadStep, Resources.Strings.Error,
                MessageBoxButton.OK, MessageBoxImage.Error);
            return GraphicImportResult.Empty;
        }

        return new GraphicImportResult(graphicView, []);
    }

    private static TransformedGraphicView GetGraphicView(string fileName, CancellationToken token)
    {
        IGraphicView graphicView = new StepImporterService().Import(fileName, token);

        // The builder's capacity is the source entity count, because exactly one entity is added
        // for each source entity.
        ConstantList<TransformedShellEntity>.Builder entities =
            Prisarix.Collections.WriteProtected.Constant.List.ConstantList
                .CreateBuilder<TransformedShellEntity>(graphicView.Entities.Count);

        foreach (IShellEntity entity in graphicView.Entities.ToReadOnly())
        {
            // A cancel stops the loop with OperationCanceledException, which ImportGraphic turns
            // into the empty result.
            token.ThrowIfCancellationRequested();
            var mesh = ToMesh(entity.Mesh);
            var color = ToColor(entity.Color);

            entities.Add(
                new TransformedShellEntity(new ShellEntity(mesh, color), TransformationMatrix.Identity));
        }

        return new TransformedGraphicView(entities.MoveToConstant());
    }

    private static Mesh.Mesh ToMesh(IMesh mesh)
    {
        // For example, a vertex at (1000, 250, 0) millimetres becomes (1, 0.25, 0) metres. Faces
        // pass through unchanged, and ToList keeps the vertex order those faces index into.
        var vertices = mesh.Vertices.Select(v => new Position3D(
                ValueObjectsAccess.Meter.FromMillimeter(v.X),
                ValueObjectsAccess.Meter.FromMillimeter(v.Y),
                ValueObjectsAccess.Meter.FromMillimeter(v.Z)))
            .ToList();

        return new Mesh.Mesh(vertices, mesh.Faces);
    }

    /// <summary>
    /// The channels pass straight through as sRGB components, together with the by-layer flag.
    /// </summary>
    private static Color ToColor(EntityColor color) =>
        Color.FromSRgb(color.Color.R, color.Color.G, color.Color.B, color.Color.A, color.IsByLayer);

    [Localizable(false)]
    private static readonly string[] ListOfSupportedExtensions = [".step", ".stp"];
}
