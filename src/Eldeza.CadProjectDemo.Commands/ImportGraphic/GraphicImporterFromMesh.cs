/*
 * Imports a .mesh file by deserializing it with the injected serializer inside Task.Run, then
 * continuing on the CAD thread to build the result, which never carries parametric models. Any
 * failure, whether opening the file or deserializing it, is shown to the user as a generic error
 * box and gives the empty result instead of propagating.
 */
#nullable enable

using Eldeza.CadCommands;
using Eldeza.Core.Wpf;
using Eldeza.Mesh;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using Eldeza.CadPlatform.Tasks;
using Prisarix.Common.Guard;

namespace Eldeza.CadProjectDemo.Commands.ImportGraphic;

/// <summary>
/// The GraphicImporter attribute lets GraphicImporterRegistrator pick this class up.
/// </summary>
[GraphicImporter]
public sealed class GraphicImporterFromMesh : GraphicImporterBase
{
    private readonly IModalWindowService _modalWindowService;
    private readonly IMeshGraphicViewSerializer _meshGraphicViewSerializer;

    public GraphicImporterFromMesh(IModalWindowService modalWindowService, 
        IMeshGraphicViewSerializer meshGraphicViewSerializer) : base(modalWindowService)
    {
        Argument.IsNull(modalWindowService);
        Argument.IsNull(meshGraphicViewSerializer);
        _modalWindowService = modalWindowService;   
        _meshGraphicViewSerializer = meshGraphicViewSerializer;
    }

    public override IReadOnlyList<string> SupportedExtensions => ListOfSupportedExtensions;

    public override string FilterMessage => Resources.Strings.MeshFilesFilter;

    protected override bool IsTranslationNeeded => true;

    protected override async CadTask<GraphicImportResult> ImportGraphic(CadCommandEnvironmentProvider provider,
        string fileName)
    {
        Argument.IsNull(fileName);
        TransformedGraphicView graphicView;

        try
        {
            // Task.Run keeps file reading and deserialization off the CAD thread, and the awaited
            // task is continued through ContinueOnCadThread.
            graphicView = await Task.Run(() => GetGraphicView(fileName)).ContinueOnCadThread();
        }
        catch
        {
            _modalWindowService.ShowMessageBox(Resources.Strings.FailedToLoadMesh, Resources.Strings.Error, 
                MessageBoxButton.OK, MessageBoxImage.Error);
            return GraphicImportResult.Empty;
        }

        return new GraphicImportResult(graphicView, []);
    }

    private TransformedGraphicView GetGraphicView(string fileName)
    {
        // The stream is disposed once Deserialize returns, so the serializer must have read
        // everything it needs by then.
        using var stream = File.OpenRead(fileName);
        return _meshGraphicViewSerializer.Deserialize(stream);
    }

    [Localizable(false)]
    private static readonly string[] ListOfSupportedExtensions = [".mesh"];
}
