using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.Repeater.GraphicCutting
{
    /// <summary>
    /// How a mesh is cut beyond its axis: the cut start is moved along the cut direction by CutStartOffset.
    /// </summary>
    public sealed class MeshCuttingAdditionalSettings
    {
        /// <summary>
        /// The distance the cut start is moved past the segment start.
        /// </summary>
        public Meter CutStartOffset { get; init; }
    }
}
