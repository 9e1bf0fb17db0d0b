/*
 * Request to add a grip point of a given size to a product at a placement; the product id and
 * transformation are handed to the shared InsertionToProductCommand base, and only the size lives
 * here.
 */
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Basic.Events.Griping;

public sealed class AddGripPointCommand : InsertionToProductCommand, IFallibleRepositoryCommand<EmptyOutput>
{
    public AddGripPointCommand(ModelId productId, TransformationMatrix transformation, Length gripSize) :
        base(productId, transformation)
    {
        ThrowIf.Argument.IsNull(gripSize);
        // The base constructor runs before this body, so it receives the transformation before
        // this null guard checks it.
        ThrowIf.Argument.IsNull(transformation);

        GripSize = gripSize;
    }

    public Length GripSize { get; }

    public string Name
    {
        get { return Strings.AddGripPointCommand; }
    }
}
