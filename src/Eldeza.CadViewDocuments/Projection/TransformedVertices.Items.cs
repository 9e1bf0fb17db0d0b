using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments.Projection;

internal sealed partial class TransformedVertices
{
    /// <summary>
    /// The wrapped position at the index, placed by the transformation.
    /// </summary>
    public Position3D this[int index] => _transformation.Transform(_positions[index]);

    private readonly partial struct TransformedPositionsEnumerator
    {
        /// <summary>
        /// The wrapped enumerator's position, placed by the transformation.
        /// </summary>
        public Position3D Current => _transformation.Transform(_positions.Current);
    }
}
