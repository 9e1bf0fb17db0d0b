/*
 * Imports the graphic of an .ifc file by running geometry extraction through an external process
 * that the factory creates for each call, then wraps the view in a result with no parametric
 * models. A decimal separator other than the default only triggers a warning notification, and the
 * import still goes ahead. Cancellation returns the empty result silently. An
 * IfcOperationException is shown to the user in an error box and also yields the empty result. Any
 * other exception is not caught here and reaches the caller.
 */
#nullable enable

using Eldeza.CadCommands;
using Eldeza.Container;
using Eldeza.Core.Wpf;
using Eldeza.IfcImport.ExternalProcess;
using Eldeza.IfcImport.Primitives;
using Prisarix.Common.Guard;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Eldeza.CadPlatform.Tasks;
using Eldeza.Mesh;
using Eldeza.EventBroker;

namespace Eldeza.CadProjectDemo.Commands.ImportGraphic;

[GraphicImporter]
public sealed class GraphicImporterFromIfc : GraphicImporterBase
{
    private readonly ILifetime _lifetime;
    private readonly IFactory<string, IExtractIfcGeometryExternalProcess> _extractIfcGeometryExternalProcessFactory;
    private readonly IModalWindowService _modalWindowService;
    private readonly IConcurrentEventPublisher _eventPublisher;

    public GraphicImporterFromIfc(
        ILifetime lifetime,
        IFactory<string, IExtractIfcGeometryExternalProcess> extractIfcGeometryExternalProcessFactory,
        IModalWindowService modalWindowService,
        IConcurrentEventPublisher eventPublisher) : base(modalWindowService)
    {
        Argument.IsNull(lifetime);
        Argument.IsNull(extractIfcGeometryExternalProcessFactory);
        Argument.IsNull(modalWindowService);
        Argument.IsNull(eventPublisher);
        _lifetime = lifetime;
        _extractIfcGeometryExternalProcessFactory = extractIfcGeometryExternalProcessFactory;
        _modalWindowService = modalWindowService;
        _eventPublisher = eventPublisher;
    }

    public override IReadOnlyList<string> SupportedExtensions => ListOfSupportedExtensions;

    public override string FilterMessage => Resources.Strings.IfcFilesFilter;

    protected override bool IsTranslationNeeded => false;

    protected override async CadTask<GraphicImportResult> ImportGraphic(CadCommandEnvironmentProvider provider,
        string fileName)
    {
        Argument.IsNull(fileName);
        // This is a warning only: the import continues. The notification uses typeof(object) as
        // sender and the current local time.
        if (!CultureInfoHelper.IsDefaultNumberDecimalSeparator())
        {
            _eventPublisher.Publish(typeof(object),
                new Notification.NotificationEventArgs(Resources.Strings.InvalidNumberDecimalSeparator,
                    Notification.NotificationLevel.Warning, DateTime.Now));
        }

        TransformedGraphicView graphicView;

        try
        {
            // The token goes to the process and the source itself goes to ContinueOnCadThread. The
            // source is disposed when the try block ends, whether the await succeeds or throws.
            using var tokenSource = new CancellationTokenSource();
            graphicView = await GetGraphicViewAsync(fileName, tokenSource);
        }
        catch (OperationCanceledException)
        {
            // Cancellation is not treated as an error, so no message is shown and the caller just
            // gets the empty result.
            return GraphicImportResult.Empty;
        }
        catch (IfcOperationException exception)
        {
            // The exception text is placed inside the localized failure message, so the user sees
            // why the IFC load failed.
            _modalWindowService.ShowMessageBox(Resources.Strings.FailedToLoadIfc(exception.Message),
                Resources.Strings.Error, MessageBoxButton.OK, MessageBoxImage.Error);
            return GraphicImportResult.Empty;
        }

        return new GraphicImportResult(graphicView, []);
    }

    private async CadTask<TransformedGraphicView> GetGraphicViewAsync(string fileName,
        CancellationTokenSource tokenSource)
    {
        // A child lifetime is created for each call and disposed when this method returns, after
        // the awaited data is back.
        using var lifetime = _lifetime.CreateLifetime();
        return await _extractIfcGeometryExternalProcessFactory
            .Create(lifetime, fileName).GetData(tokenSource.Token).ContinueOnCadThread(tokenSource);
    }

    /// <summary>
    /// The extension is matched with its leading dot. Localizable(false) marks the literal as not
    /// for translation.
    /// </summary>
    [Localizable(false)]
    private static readonly string[] ListOfSupportedExtensions = [".ifc"];
}
