/*
 * Registers the paster for plain FamilyFilterTreeItem destinations, one instance per request
 * within the project lifetime scope. All checking and copying comes from
 * DwgViewTemplateFamilyFilterTreeItemPasterBase. CanRewrite skips the Condition comparison for a
 * FamilyFilterTreeItem destination, so this paster accepts any family filter source whose FacadeId
 * matches.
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
    /// Paster for pasting family filter tree items in <see cref="FamilyFilterTreeItem"/> items.
    /// </summary>
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class DwgViewTemplateFamilyFilterTreeItemPaster :
        DwgViewTemplateFamilyFilterTreeItemPasterBase<FamilyFilterTreeItem>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public DwgViewTemplateFamilyFilterTreeItemPaster(IConcurrentCustomClipboard clipboard,
            IDwgViewTemplateTreeItemCloner itemCloner, IDwgViewTemplateSerializationContextProvider contextProvider)
            : base(clipboard, itemCloner, contextProvider)
        {
            // The base constructor runs first and performs the same null checks, so a null
            // argument throws there before these lines are reached.
            Guard.ThrowIf.Argument.IsNull(contextProvider, nameof(contextProvider));
            Guard.ThrowIf.Argument.IsNull(clipboard, nameof(clipboard));
            Guard.ThrowIf.Argument.IsNull(itemCloner, nameof(itemCloner));
        }
    }
}
