/*
 * Builds whole subtrees: the full tree from a template, or a new family filter under an instance
 * filter.
 */
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation;

internal interface IDwgViewTemplateTreeFactory
{
    DwgViewTemplateRootTreeItem CreateRootItemSubtree(ViewDesignTemplate template);
    /// <summary>
    /// By default a new family filter is not required.
    /// </summary>
    FamilyFilterTreeItemBase CreateNewFamilyFilterSubtree(InstanceFilterTreeItem parent, IFamilyFacadeData facadeData, FilterRequirement filterRequirement = FilterRequirement.NotRequired);
}
