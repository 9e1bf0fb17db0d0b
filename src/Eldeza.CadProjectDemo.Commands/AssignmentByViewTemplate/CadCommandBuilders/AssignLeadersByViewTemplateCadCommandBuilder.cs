/*
 * Supplies the context-menu entry that assigns leaders by view template. It sets the name, command
 * name, group, the AssignLeader flag and the label text, and passes its four dependencies
 * unchanged to the shared builder base.
 */
using Eldeza.CadCommands;
using Eldeza.CadContextMenu.Attributes;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadViewDocuments;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Common.Guard;

namespace Eldeza.CadProjectDemo.Commands.AssignmentByViewTemplate.CadCommandBuilders
{
    /// <summary>
    /// The MenuCommandBuilder attribute marks this class as a menu command builder.
    /// </summary>
    [MenuCommandBuilder]
    internal sealed class AssignLeadersByViewTemplateCadCommandBuilder : FamilyByViewTemplateAssignPossibilityCadCommandBuilder
    {
        public AssignLeadersByViewTemplateCadCommandBuilder(
            IConcurrentViewTemplateAssignmentChecker assignmentChecker,
            IConcurrentReadOnlyDwgViewDocumentContainer documentContainer, 
            IConcurrentDataCache<ISpaceDwgViewData> documentDataCache, 
            IConcurrentDataCache<IProductData> productDataCache) 
            
            : base(assignmentChecker, documentContainer, documentDataCache, productDataCache)
        {
            // C# runs the base constructor with these same arguments before this body, so these
            // checks come after the base has received them.
            Guard.ThrowIf.Argument.IsNull(productDataCache, nameof(productDataCache));
            Guard.ThrowIf.Argument.IsNull(documentDataCache, nameof(documentDataCache));
            Guard.ThrowIf.Argument.IsNull(documentContainer, nameof(documentContainer));
            Guard.ThrowIf.Argument.IsNull(assignmentChecker, nameof(assignmentChecker));
        }

        public override string Name => nameof(AssignLeadersByViewTemplateCadCommandBuilder);
        /// <summary>
        /// Equals the name registered by AssignLeadersByViewTemplateCadCommand's attribute. Note
        /// that the name says LEADER in the singular.
        /// </summary>
        protected override string CadCommandName => "ELDEZA_ASSIGN_LEADER_BY_VIEW_TEMPLATE";
        /// <summary>
        /// Shares this group string with the do-not-assign leaders builder.
        /// </summary>
        public override string Group => "LeadersAssignmentByViewTemplate";
        /// <summary>
        /// The same single flag that the leader command class uses as its Assignment.
        /// </summary>
        protected override ViewTemplateAssignment Assignment => ViewTemplateAssignment.AssignLeader;
        
        protected override string GetCommandLabel(string checkSymbol)
        {
            // A null symbol throws. Any other string, including an empty one, goes into the
            // localized label.
            Guard.ThrowIf.Argument.IsNull(checkSymbol, nameof(checkSymbol));
            return Strings.AssignLeadersByViewTemplate(checkSymbol);
        }
    }
}
