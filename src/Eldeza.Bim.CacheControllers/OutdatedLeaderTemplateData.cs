/*
 * Holds the name of an outdated leader template as an immutable IOutdatedLeaderTemplateData value.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.ModelsRepository.DataCache;
using Prisarix.Common;

namespace Eldeza.Bim.CacheControllers;

internal sealed class OutdatedLeaderTemplateData : IOutdatedLeaderTemplateData
{
    public OutdatedLeaderTemplateData(string name)
    {
        // Null names are rejected here.
        Guard.ThrowIf.Argument.IsNull(name);

        Name = name;
    }

    public string Name
    {
        get;
    }
}
