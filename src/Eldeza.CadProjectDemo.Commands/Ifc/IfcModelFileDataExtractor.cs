/*
 * Reads an IFC file's project data through an external extraction process and resumes on the CAD
 * thread with the result. Each call opens a child lifetime for the process and waits for its data.
 * A cancellation or an IFC operation failure becomes a null result, and the failure is also shown
 * to the user in an error message box. Other exceptions propagate to the caller.
 */
using System;
using System.Threading;
using System.Windows;

using Eldeza.CadPlatform.Tasks;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.IfcImport.ExternalProcess;
using Eldeza.IfcImport.Primitives;

using Prisarix.Common;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IfcModelFileDataExtractor : IIfcModelFileDataExtractor
{
    private readonly ILifetime _lifetime;
    private readonly IFactory<string, IExtractIfcProductExternalProcess>
        _extractIfcProductExternalProcessFactory;
    private readonly IModalWindowService _modalWindowService;

    /// <summary>
    /// Initializes a new instance of the <see cref="IfcModelFileDataExtractor"/> class.
    /// </summary>
    /// <param name="lifetime">Context lifetime to use for creating external process during IFC file data extraction</param>
    /// <param name="extractIfcProductExternalProcessFactory">Factory to create <see cref="IExtractIfcProductExternalProcess"/>instance</param>
    /// <param name="modalWindowService">Service for displaying modal windows</param>
    /// <exception cref="GuardException">Thrown when any parameter is <see langword="null"/></exception>
    public IfcModelFileDataExtractor(
        ILifetime lifetime,
        IFactory<string, IExtractIfcProductExternalProcess> extractIfcProductExternalProcessFactory,
        IModalWindowService modalWindowService)
    {
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(extractIfcProductExternalProcessFactory);
        Guard.ThrowIf.Argument.IsNull(modalWindowService);

        _modalWindowService = modalWindowService;
        _lifetime = lifetime;
        _extractIfcProductExternalProcessFactory = extractIfcProductExternalProcessFactory;
    }

    /// <inheritdoc />
    public async CadTask<IfcProjectDataTransferObject?> ExtractAsync(IfcModelFilePath filePath)
    {
        Guard.ThrowIf.Argument.IsNull(filePath);

        // A child lifetime is opened for each call; the process below is created in it, and it is
        // disposed when the method exits on any path.
        using var lifetime = _lifetime.CreateLifetime();

        IExtractIfcProductExternalProcess ifcProductExtractionProcess
            = _extractIfcProductExternalProcessFactory.Create(lifetime, filePath.FullPath);

        // The token source is created here, passed to both the extraction and the thread
        // continuation, and disposed when the method exits.
        using var cancellationTokenSource = new CancellationTokenSource();
        CancellationToken cancellationToken = cancellationTokenSource.Token;

        try
        {
            return await ifcProductExtractionProcess
                .GetData(cancellationToken)
                .ContinueOnCadThread(cancellationTokenSource);
        }
        catch (OperationCanceledException)
        {
            // Cancellation is treated as no data and shows no message.
            return null;
        }
        catch (IfcOperationException e)
        {
            // The exception message is embedded in the localized failure text before the method
            // returns null.
            _modalWindowService.ShowMessageBox(
                Resources.Strings.FailedToLoadIfc(e.Message),
                Resources.Strings.Error,
                MessageBoxButton.OK,
                MessageBoxImage.Error);

            return null;
        }
    }
}
