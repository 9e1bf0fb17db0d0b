using System.Collections.Generic;
using Eldeza.Editor.Basic.Events.InsertProductInstance;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Room.Events;

/// <summary>
/// Inserts an instance of a room product into a product on the given view, with its number, name, height and outline
/// points; with the offset on, the outline is raised by the offset. Answers the new instance id.
/// </summary>
public sealed class AddNewRoomCommand : ProductCommand, IPlaceInView, IFallibleRepositoryCommand<ProductInstanceId>
{
    public AddNewRoomCommand(
        ModelId productId,
        ModelId roomProductId,
        ViewId viewId,
        string number,
        string name,
        Length height,
        bool isOffsetEnabled,
        Meter offset,
        IReadOnlyList<Position3D> referencePoints) : base(productId)
    {
        Guard.ThrowIf.Argument.IsNull(number, nameof(number));
        Guard.ThrowIf.Argument.IsNull(name, nameof(name));
        Guard.ThrowIf.Argument.IsNull(referencePoints, nameof(referencePoints));

        RoomProductId = roomProductId;
        ViewId = viewId;
        Number = number;
        RoomName = name;
        Height = height;
        IsOffsetEnabled = isOffsetEnabled;
        Offset = offset;
        ReferencePoints = referencePoints;
    }

    public ModelId RoomProductId { get; }

    public ViewId ViewId { get; }

    public string Number { get; }

    public string RoomName { get; }

    public Length Height { get; }

    public bool IsOffsetEnabled { get; }

    public Meter Offset { get; }

    public IReadOnlyList<Position3D> ReferencePoints { get; }

    public string Name => Resources.Strings.AddNewRoomCommand;
}
