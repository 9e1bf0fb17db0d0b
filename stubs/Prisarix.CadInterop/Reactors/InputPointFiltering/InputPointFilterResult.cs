// Stand-in for the CAD host's interop library (Prisarix.CadInterop): an input point filter's answer.
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Reactors.InputPointFiltering
{
    /// <summary>
    /// Whether the filter replaced the point and with which point, and how the host goes on.
    /// </summary>
    public readonly struct InputPointFilterResult
    {
        public InputPointFilterResult(
            bool changedPoint,
            CadPoint3D newPoint,
            bool processBaseAssociatedDrag,
            bool needReset,
            string filterName,
            bool eraseInputPointFilterGeometry)
        {
            ChangedPoint = changedPoint;
            NewPoint = newPoint;
            ProcessBaseAssociatedDrag = processBaseAssociatedDrag;
            NeedReset = needReset;
            FilterName = filterName;
            EraseInputPointFilterGeometry = eraseInputPointFilterGeometry;
        }

        public bool ChangedPoint { get; }

        public CadPoint3D NewPoint { get; }

        public bool ProcessBaseAssociatedDrag { get; }

        public bool NeedReset { get; }

        public string FilterName { get; }

        public bool EraseInputPointFilterGeometry { get; }
    }
}
