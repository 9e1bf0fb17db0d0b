/*
 * Treats two index lists as the same polygon when one is a cyclic rotation of the other, so [1, 2,
 * 3] equals [2, 3, 1] but not the reversed [3, 2, 1].
 */
using Prisarix.Common.Guard;

namespace Eldeza.Mesh;

internal sealed class PolygonalFaceComparer: IEqualityComparer<List<int>>
{
    public bool Equals(List<int>? first, List<int>? second)
    {
        if (ReferenceEquals(first, second))
        {
            return true;
        }

        if (first is null)
        {
            return false;
        }

        if (second is null)
        {
            return false;
        }

        if (first.Count != second.Count)
        {
            return false;
        }

        // Two distinct empty lists come out unequal, since this rotation loop never runs.
        for (int i = 0; i < first.Count; i++)
        {
            if (IsIndicesEquals(first, second, i))
            {
                return true;
            }
        }

        return false;
    }

    private bool IsIndicesEquals(IReadOnlyList<int> first, IReadOnlyList<int> second, int shift)
    {
        for (int i = 0; i < first.Count; i++)
        {
            int index = (i + shift) % second.Count;
            if (first[i] != second[index])
            {
                return false;
            }
        }

        return true;
    }

    public int GetHashCode(List<int> face)
    {
        face.ThrowIf().Argument.IsNull();

        // Summing ignores order, so every rotation hashes alike; [1, 2, 3] gives 6.
        int hash = 0;
        foreach (var facePointIndex in face)
        {
            hash += facePointIndex;
        }

        return hash;
    }
}
