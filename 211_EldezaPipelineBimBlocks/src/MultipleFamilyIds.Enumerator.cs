namespace Eldeza.Pipeline.BimBlocks;

internal sealed partial class MultipleFamilyIds
{
    internal partial struct Enumerator
    {
        /// <summary>
        /// Starts again before the first allowed facade, with no family set taken yet.
        /// </summary>
        public void Reset()
        {
            _allowedFamiliesEnumerator = _allowedFamilies.GetEnumerator();
            _familiesEnumerator = default;
        }
    }
}
