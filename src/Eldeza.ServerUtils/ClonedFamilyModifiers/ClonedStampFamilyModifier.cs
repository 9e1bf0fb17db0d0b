/*
 * Overrides the stamp hook of ClonedFamilyModifier<IStamp>: after a stamp family is cloned into a
 * product, the clone's numbering formulas are set from that destination product.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ServerUtils.Documentation;

namespace Eldeza.ServerUtils.ClonedFamilyModifiers;

[InstancePerRequest(typeof(Core.Container.LifetimeScopes.IApplicationLifetimeTag))]
internal sealed class ClonedStampFamilyModifier : ClonedFamilyModifier<IStamp>
{
    protected override void ModifyClonedFamily(PredefinedFamily<IStamp> clonedStamp, IProduct destinationProduct)
    {
        // A null product throws here, before the clone is edited.
        Guard.ThrowIf.Argument.IsNull(destinationProduct);

        clonedStamp.EditableFacade().SetNumberingFormulas(destinationProduct);
    }
}
