using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Guard;

namespace Eldeza.FamiliesExplorer;

public sealed partial class FamilyAllowabilityFilter
{
    /// <summary>
    /// Only the families added to the builder are allowed.
    /// </summary>
    public bool IsFamilyAllowed(FamilyFacadeId facadeId)
    {
        ThrowIf.Argument.IsNull(facadeId);

        return _allowedFamilies.Contains(facadeId);
    }
}
