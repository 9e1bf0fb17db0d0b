/*
 * Registers the paster whose destinations are ForbiddenFamilyFilterTreeItem nodes, one instance
 * per request in the project lifetime scope. Everything else comes from the generic family filter
 * base. A paste here succeeds only when the source family filter has the same FacadeId and the
 * same Condition as the destination; otherwise nothing is changed.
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
    using Eldeza.Editor.Basic.Events;
    using Prisarix.Common.Guard;

    /// <summary>
    /// Paster for pasting family filter tree items in <see cref="ForbiddenFamilyFilterTreeItem"/>
    /// items.
    /// </summary>
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class DwgViewTemplateForbiddenFamilyFilterTreeItemPaster :
        DwgViewTemplateFamilyFilterTreeItemPasterBase<ForbiddenFamilyFilterTreeItem>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public DwgViewTemplateForbiddenFamilyFilterTreeItemPaster(IConcurrentCustomClipboard clipboard,
            IDwgViewTemplateTreeItemCloner itemCloner, IDwgViewTemplateSerializationContextProvider contextProvider)
            : base(clipboard, itemCloner, contextProvider)
        {
            // These repeat the base constructor's null checks; a null argument throws in the base
            // first.
            Guard.ThrowIf.Argument.IsNull(contextProvider, nameof(contextProvider));
            Guard.ThrowIf.Argument.IsNull(clipboard, nameof(clipboard));
            Guard.ThrowIf.Argument.IsNull(itemCloner, nameof(itemCloner));
        }
    }
}
