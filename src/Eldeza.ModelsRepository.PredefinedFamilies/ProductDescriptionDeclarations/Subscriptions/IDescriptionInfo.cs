/*
 * Exposes a description's members as a constant list of DescriptionMember entries.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;

public interface IDescriptionInfo
{
    ConstantList<DescriptionMember> Members { get; }
}
