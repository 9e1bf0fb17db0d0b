using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Projection
{
    /// <summary>
    /// Helper class for transformed meshed comparing
    /// </summary>
    public sealed class TransformedMesh : IEquatable<TransformedMesh>
    {
        /// <summary>
        /// The hash is computed once in the constructor, so the vertex and index lists must not be
        /// mutated afterwards or dictionary lookups will miss.
        /// </summary>
        private readonly int _hashCode;

        /// <summary>
        /// Mesh vertices
        /// </summary>
        public IReadOnlyList<Position3D> Vertices { get; }

        /// <summary>
        /// Mesh triangles
        /// </summary>
        public IReadOnlyList<int> Indices { get; }

        /// <summary>
        /// Affine transformation matrix
        /// </summary>
        public TransformationMatrixStruct TransformationMatrix { get; }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="vertices">Mesh vertices (not null)</param>
        /// <param name="indices">Mesh triangles (not null)</param>
        /// <param name="transformationMatrix">Affine transformation matrix</param>
        public TransformedMesh(
            IReadOnlyList<Position3D> vertices,
            IReadOnlyList<int> indices,
            in TransformationMatrixStruct transformationMatrix)
        {
            ThrowIf.Argument.IsNull(vertices, nameof(vertices));
            ThrowIf.Argument.IsNull(indices, nameof(indices));

            Vertices = vertices;
            Indices = indices;
            TransformationMatrix = transformationMatrix;

            // Must run after the properties are set, since it reads them.
            _hashCode = CalculateHashCode(Vertices, Indices, TransformationMatrix);
        }

        /// <summary>
        /// Get hashsode
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode() => _hashCode;

        #region IEquatable<TransformedMesh> members
        /// <summary>
        /// Check equality by value
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object? obj)
        {
            if (obj is null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            return obj is TransformedMesh mesh && Equals(mesh);
        }

        /// <summary>
        /// Check equality by value
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(TransformedMesh? other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // The matrix is compared first as the cheapest check; the full element-by-element
            // comparisons run only when it matches.
            return TransformationMatrix.Equals(other.TransformationMatrix)
                && SequenceEqual(Vertices, other.Vertices)
                && SequenceEqual(Indices, other.Indices);
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Calculate mesh's hash code
        /// </summary>
        /// <param name="vertices">vertices</param>
        /// <param name="indices">indices</param>
        /// <param name="transformationMatrix">transformation matrix</param>
        /// <returns></returns>
        private static int CalculateHashCode(
            IReadOnlyList<Position3D> vertices,
            IReadOnlyList<int> indices,
            in TransformationMatrixStruct transformationMatrix)
        {
            HashCode hash = new();

            // add transformation matrix
            hash.Add(transformationMatrix);
            // add all vertices
            AddSequence(ref hash, vertices);
            // add all indices
            AddSequence(ref hash, indices);

            return hash.ToHashCode();
        }

        /// <summary>
        /// Add sequence to hash code or calculation
        /// </summary>
        /// <typeparam name="T">Sequence items type</typeparam>
        /// <param name="hashCode">hashcode</param>
        /// <param name="items">sequence items</param>
        private static void AddSequence<T>(
            ref HashCode hashCode,
            IReadOnlyList<T> items) where T : struct
        {
            // Only the count and three sample items are hashed, keeping the cost constant for
            // large meshes. Example: for 10 items it adds 10, items[0], items[5] and items[9].
            // Meshes differing elsewhere collide, and Equals then does the full comparison.
            var count = items.Count;

            hashCode.Add(count);

            // An empty sequence contributes only its count, avoiding index errors on items[0] and
            // items[^1].
            if (count == 0)
                return;

            hashCode.Add(items[0]);
            hashCode.Add(items[count / 2]);
            hashCode.Add(items[^1]);
        }

        /// <summary>
        /// Check sequences for value equallity
        /// </summary>
        /// <typeparam name="T">Sequence items type</typeparam>
        /// <param name="sequence1">First sequence</param>
        /// <param name="sequence2">Second sequence</param>
        /// <returns></returns>
        private static bool SequenceEqual<T>(
            IReadOnlyList<T> sequence1,
            IReadOnlyList<T> sequence2) where T : struct, IEquatable<T>
        {
            // Shared lists compare equal without walking them.
            if (ReferenceEquals(sequence1, sequence2))
                return true;

            // Different lengths can never be equal, so the element loop is skipped.
            if (sequence1.Count != sequence2.Count)
                return false;

            for (int i = 0; i < sequence1.Count; i++)
            {
                if (!sequence1[i].Equals(sequence2[i]))
                    return false;
            }

            return true;
        }
        #endregion
    }
}
