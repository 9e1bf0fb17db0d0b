/*
 * Holds the new geometry for one existing connection point, named by its ProductInstanceId inside
 * a product: a placement, a pipe profile type, a width and a height. It is a fallible repository
 * command with EmptyOutput, and its Name comes from the resource strings.
 */
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Basic.Events.ConnectionPoint;

public sealed class ChangeConnectionPointGeometryCommand : ProductCommand, IFallibleRepositoryCommand<EmptyOutput>
{
    public ChangeConnectionPointGeometryCommand(
        ModelId productId,
        ProductInstanceId id,
        TransformationMatrix transformation,
        PipeProfileType profileType,
        Length width,
        Length height) : base(productId)
    {
        // Any null among transformation, height and width throws before a property is set.
        Guard.ThrowIf.Argument.IsNull(transformation);
        Guard.ThrowIf.Argument.IsNull(height);
        Guard.ThrowIf.Argument.IsNull(width);
        Id = id;
        Transformation = transformation;
        ProfileType = profileType;
        Width = width;
        Height = height;
    }

    public ProductInstanceId Id { get; }
    public TransformationMatrix Transformation { get; }
    public PipeProfileType ProfileType { get; }
    public Length Width { get; }
    public Length Height { get; }

    public string Name => Strings.ChangeConnectionPointGeometryCommand;
}
