/*
 * Holds the request to add a connection point to a product: the target product, the product
 * carrying the point, the view, a placement and a pipe profile type with its width and height. The
 * placement goes to InsertionToProductCommand; the other values stay here as read-only properties,
 * and the result type is a ProductInstanceId.
 */
using Eldeza.Editor.Basic.Events.InsertProductInstance;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Basic.Events.ConnectionPoint;

public sealed class AddConnectionPointCommand :
    InsertionToProductCommand,
    IPlaceInView,
    IFallibleRepositoryCommand<ProductInstanceId>
{
    public AddConnectionPointCommand(
        ModelId productId,
        ModelId productWithConnectionPoint,
        ViewId viewId,
        TransformationMatrix transformation,
        PipeProfileType profileType,
        Length width,
        Length height) : base(productId, transformation)
    {
        // A null transformation, height or width throws here, after the base constructor has
        // already received the transformation.
        Guard.ThrowIf.Argument.IsNull(transformation);
        Guard.ThrowIf.Argument.IsNull(height);
        Guard.ThrowIf.Argument.IsNull(width);
        ProfileType = profileType;
        Width = width;
        Height = height;
        ViewId = viewId;
        ProductWithConnectionPoint = productWithConnectionPoint;
    }

    public ModelId ProductWithConnectionPoint { get; }
    public PipeProfileType ProfileType { get; }
    public Length Width { get; }
    public Length Height { get; }

    public string Name => Strings.AddConnectionPointCommand;

    public ViewId ViewId { get; }
}
