/*
 * Event data for one object moved by gripping: which product instance or family, in which view, by
 * what space offset, and with which instance grips.
 */
using System;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Basic.Events.Griping;

public sealed class GripSpaceObjectMovedEventArgs : EventArgs
{
    public GripSpaceObjectMovedEventArgs(ProductInstanceOrFamilyId id, ViewId viewId, SpaceVector gripOffset,
                                         ConstantList<InstanceGrip> grips)
    {
        // The id and the grip list are both checked through their IsValid flags, id first; viewId
        // and the offset are stored as given.
        ThrowIf.Argument.IsStructNotInitialized(id.IsValid);
        ThrowIf.Argument.IsStructNotInitialized(grips.IsValid);
        
        Id = id;
        ViewId = viewId;
        Offset = gripOffset;
        Grips = grips;
    }

    public ProductInstanceOrFamilyId Id { get; }
    
    public ViewId ViewId { get; }

    public SpaceVector Offset { get; }

    public ConstantList<InstanceGrip> Grips { get; }
}
