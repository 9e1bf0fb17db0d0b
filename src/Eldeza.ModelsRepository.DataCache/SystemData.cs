/*
 * Wraps a single non-null system so it can be handled as cache data.
 */
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ModelsRepository.DataCache
{
    public sealed class SystemData
    {
        public SystemData(ISystem system)
        {
            ThrowIf.Argument.IsNull(system, nameof(system));

            System = system;
        }

        public ISystem System { get; }
    }
}
