/*
 * Gives a cloned graphical layout matcher family a serial number in the view template that follows
 * the highest one already in the destination product. The number is computed at the moment of
 * modification from the facades the product currently returns, so calling this again on the same
 * product can yield a different value.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Extensions;

namespace Eldeza.ServerUtils.ClonedFamilyModifiers
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class ClonedGraphicalLayoutMatcherFamilyModifier :
        ClonedFamilyModifier<IDwgViewTemplateGraphicalLayoutMatcher>
    {
        protected override void ModifyClonedFamily(
            PredefinedFamily<IDwgViewTemplateGraphicalLayoutMatcher> clonedFacade,
            IProduct destinationProduct)
        {
            Guard.ThrowIf.Argument.IsNull(destinationProduct, nameof(destinationProduct));

            // The serial number is computed before the property is set, because it is the argument
            // to SetProperty.
            clonedFacade.EditableFacade()    
                .SetProperty(f => f.SerialNumberInViewTemplate, GetNextSerialNumber(destinationProduct));
        }
        
        private int GetNextSerialNumber(IProduct destinationProduct)
        {
            // With no existing matchers the default of -1 gives 0; if the highest existing serial
            // is 4, the result is 5.
            return destinationProduct.GetPredefinedFacades<IDwgViewTemplateGraphicalLayoutMatcher>()
                .MaxOrDefault(layoutMatcher => layoutMatcher.SerialNumberInViewTemplate, -1) + 1;
        }
    }
}
