/*
 * Holds a two-way traversal choice: a full scan or a single path.
 */
using Eldeza.Functional;
using Eldeza.Mesh;

namespace Eldeza.ModelsRepository.DataProvider;

public static class ContextTree
{
    public enum TraverseStrategy
    {
        FullScan,
        OnlyPath,
    }
}
