/*
 * Allows only the facade ids held in a constant set. The Builder struct collects ids one at a
 * time, and MoveToFilter turns its set builder into the constant set used by the filter.
 */
using Prisarix.Collections.WriteProtected.Constant.Set;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Guard;

namespace Eldeza.FamiliesExplorer;

public sealed partial class FamilyAllowabilityFilter : IFamilyAllowabilityFilter
{
    private readonly ConstantSet<FamilyFacadeId> _allowedFamilies;

    public FamilyAllowabilityFilter(ConstantSet<FamilyFacadeId> allowedFamilies)
    {
        // Throws when the set reports IsValid as false, as it does for an uninitialized struct.
        ThrowIf.Argument.IsStructNotInitialized(allowedFamilies.IsValid, nameof(allowedFamilies));

        _allowedFamilies = allowedFamilies;
    }

    public struct Builder
    {
        private ConstantSet<FamilyFacadeId>.Builder _allowedFamiliesBuilder;

        public Builder()
        {
            // The set builder starts with capacity 0. A default(Builder) skips this constructor
            // and leaves the set builder at its default value.
            _allowedFamiliesBuilder = ConstantSet.CreateBuilder<FamilyFacadeId>(0);
        }

        public void AddFamily(FamilyFacadeId facadeId)
        {
            ThrowIf.Argument.IsNull(facadeId);

            _allowedFamiliesBuilder.Add(facadeId);
        }

        public FamilyAllowabilityFilter MoveToFilter()
        {
            return new FamilyAllowabilityFilter(_allowedFamiliesBuilder.MoveToConstant());
        }
    }
}
