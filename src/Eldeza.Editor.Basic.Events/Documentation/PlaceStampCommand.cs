/*
 * Holds the request to place a stamp in a view at a given placement, as a fallible command with
 * EmptyOutput.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Basic.Events.Documentation;

public sealed class PlaceStampCommand : IFallibleRepositoryCommand<EmptyOutput>
{
    public PlaceStampCommand(ViewId viewId, TransformationMatrix transformation)
    {
        // A null transformation throws; the view id is stored unchecked.
        Guard.ThrowIf.Argument.IsNull(transformation);
        ViewId = viewId;
        Transformation = transformation;
    }

    public string Name => Strings.PlaceStampCommand;

    public ViewId ViewId { get; }
    public TransformationMatrix Transformation { get; }
}
