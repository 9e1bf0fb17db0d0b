/*
 * Supplies the context-menu entry that excludes leaders from view template assignment. It sets the
 * name, command name, group, the ExcludeLeader flag and the label text, and passes its four
 * dependencies unchanged to the shared builder base.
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
    internal sealed class DoNotAssignLeadersByViewTemplateCadCommandBuilder : FamilyByViewTemplateAssignPossibilityCadCommandBuilder
    {
        public DoNotAssignLeadersByViewTemplateCadCommandBuilder(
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

        public override string Name => nameof(DoNotAssignLeadersByViewTemplateCadCommandBuilder);
        /// <summary>
        /// Equals the name registered by DoNotAssignLeadersByViewTemplateCadCommand's attribute, so
        /// the two strings must change together.
        /// </summary>
        protected override string CadCommandName => "ELDEZA_DO_NOT_ASSIGN_LEADERS_BY_VIEW_TEMPLATE";
        /// <summary>
        /// The same group string as the assign leaders builder.
        /// </summary>
        public override string Group => "LeadersAssignmentByViewTemplate";
        /// <summary>
        /// Matches the Assignment of the do-not-assign leaders command.
        /// </summary>
        protected override ViewTemplateAssignment Assignment => ViewTemplateAssignment.ExcludeLeader;
        
        protected override string GetCommandLabel(string checkSymbol)
        {
            // A null symbol throws. Any other string, including an empty one, goes into the
            // localized label.
            Guard.ThrowIf.Argument.IsNull(checkSymbol, nameof(checkSymbol));
            return Strings.DoNotAssignLeadersByViewTemplate(checkSymbol);
        }
    }
}
