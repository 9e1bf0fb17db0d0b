/*
 * Turns a tree rooted at a DwgViewTemplateRootTreeItem back into a ViewDesignTemplate.
 */
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Prisarix.Common.Guard;
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation;

internal interface IDwgViewTemplateFromTreeExtractor
{
    ViewDesignTemplate Extract(DwgViewTemplateRootTreeItem root);
}
