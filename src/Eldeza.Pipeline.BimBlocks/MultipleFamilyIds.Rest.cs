using System.Collections.Immutable;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

internal sealed partial class MultipleFamilyIds
{
    /// <summary>
    /// True when both hold the same family ids, whichever facades they came from.
    /// </summary>
    public bool HasSameFamilyIdsWith(MultipleFamilyIds other)
    {
        Guard.ThrowIf.Argument.IsNull(other);

        return Count == other.Count && new HashSet<FamilyId>(this).SetEquals(other);
    }

    internal partial struct Enumerator
    {
        /// <summary>
        /// Starts again before the first allowed facade, with no family set taken yet (the empty set's
        /// enumerator: a default one throws as disposed on its first move).
        /// </summary>
        public void Reset()
        {
            _allowedFamiliesEnumerator = _allowedFamilies.GetEnumerator();
            _familiesEnumerator = ImmutableHashSet<FamilyId>.Empty.GetEnumerator();
        }
    }
}
