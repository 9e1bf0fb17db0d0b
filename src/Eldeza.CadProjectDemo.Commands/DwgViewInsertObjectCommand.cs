/*
 * Base for commands that insert an object into a DWG view at a point the user picks. Whether the
 * command may run is decided by the injected validator. InvokeAsync asks for an insertion point at
 * the view's scale and passes the product id and that point to the subclass, which does the actual
 * insertion. If point input does not succeed, the subclass is never called.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Tasks;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Guard;
using Prisarix.CadInterop.Services;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadProjectDemo.Commands;

public abstract class DwgViewInsertObjectCommand : IProjectDocumentCommand
{
    private readonly IConcurrentModelProjectDocumentCommandExecutionValidator _validator;

    protected DwgViewInsertObjectCommand(IConcurrentModelProjectDocumentCommandExecutionValidator validator)
    {
        Guard.ThrowIf.Argument.IsNull(validator);

        _validator = validator;
    }

    public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string errorString)
    {
        return _validator.CanExecute(canExecuteParameters, out errorString);
    }

    public async CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
    {
        Guard.ThrowIf.Argument.IsNull(provider);
        Guard.ThrowIf.Argument.IsNull(parameters);

        // The scale comes from the DWG view entry of the parameters and is cast to double for the
        // point prompt below.
        var scale = parameters.DwgViewDataEntry.GetDwgScaleOrDefault();

        var environment = provider.CadEnvironment;
        var inputManager = environment.InputManager;

        // When TryGetPoint returns false the command ends quietly without inserting anything; the
        // MonitorData output is discarded.
        if (!inputManager.TryGetPoint(parameters.Document, (double)scale, Resources.Strings.SelectInsertionPoint, out Position3D point, out MonitorData _))
        {
            return;
        }

        var model = parameters.ProductId;

        await SendInsertObjectCommandAsync(model, point);
    }
    /// <summary>
    /// Implemented by subclasses; it runs only after a point was obtained and receives the
    /// ProductId from the parameters as the model.
    /// </summary>
    protected abstract CadTask SendInsertObjectCommandAsync(ModelId model, Position3D insertPosition);
}
