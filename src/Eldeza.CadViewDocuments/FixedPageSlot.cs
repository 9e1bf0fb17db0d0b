/*
 * Two table page slots choose a page origin: the fixed slot returns its stored Origin and ignores
 * the flow origin, and the flow slot returns the flow origin unchanged.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments
{
    public sealed record FixedPageSlot(Distance MaxHeight, Position2D Origin) : TablePageSlot(MaxHeight)
    {
        public override Position2D PageOriginAt(Position2D flowOrigin)
        {
            return Origin;
        }
    }

    public sealed record FlowPageSlot(Distance MaxHeight) : TablePageSlot(MaxHeight)
    {
        public override Position2D PageOriginAt(Position2D flowOrigin)
        {
            return flowOrigin;
        }
    }
}
