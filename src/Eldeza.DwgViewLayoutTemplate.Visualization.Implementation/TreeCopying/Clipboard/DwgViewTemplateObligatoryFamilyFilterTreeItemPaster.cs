/*
 * Registers the paster for ObligatoryFamilyFilterTreeItem destinations, one instance per request
 * in the project lifetime scope; it adds no logic of its own. Through the generic family filter
 * base, a source family filter is copied in only when both its FacadeId and its Condition equal
 * the destination's.
 */
namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard
{
    using Eldeza.Clipboard;
    using Eldeza.Core.Container.Attributes;
    using Eldeza.Core.Container.LifetimeScopes;
    using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization;
    using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Cloner;
    using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;
    using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
    using Prisarix.Common.Guard;

    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class DwgViewTemplateObligatoryFamilyFilterTreeItemPaster :
        DwgViewTemplateFamilyFilterTreeItemPasterBase<ObligatoryFamilyFilterTreeItem>
    {
        /// <summary>
        /// These repeat the base constructor's null checks on all three dependencies; a null value
        /// throws in the base first.
        /// </summary>
        public DwgViewTemplateObligatoryFamilyFilterTreeItemPaster(IConcurrentCustomClipboard clipboard,
            IDwgViewTemplateTreeItemCloner itemCloner, IDwgViewTemplateSerializationContextProvider contextProvider)
            : base(clipboard, itemCloner, contextProvider)
        {
            Guard.ThrowIf.Argument.IsNull(contextProvider, nameof(contextProvider));
            Guard.ThrowIf.Argument.IsNull(clipboard, nameof(clipboard));
            Guard.ThrowIf.Argument.IsNull(itemCloner, nameof(itemCloner));
        }
    }
}
