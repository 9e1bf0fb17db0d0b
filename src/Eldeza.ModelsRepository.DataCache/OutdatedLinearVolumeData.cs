/*
 * Holds the name of a linear volume, guarded against null at construction.
 */
namespace Eldeza.ModelsRepository.DataCache
{
    public sealed class OutdatedLinearVolumeData
    {
        public OutdatedLinearVolumeData(string name)
        {
            Guard.ThrowIf.Argument.IsNull(name);
            Name = name;
        }

        public string Name { get; }
    }
}
