/*
 * Supplies the context-menu entry that assigns both leaders and graphic symbols by view template
 * in one step. It sets the name, command name, group, the combined assignment flags and the label
 * text, and passes its four dependencies unchanged to the shared builder base.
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
    internal sealed class AssignLeadersAndGraphicSymbolByViewTemplateCadCommandBuilder : FamilyByViewTemplateAssignPossibilityCadCommandBuilder
    {
        public AssignLeadersAndGraphicSymbolByViewTemplateCadCommandBuilder(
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

        public override string Name => nameof(AssignLeadersAndGraphicSymbolByViewTemplateCadCommandBuilder);
        /// <summary>
        /// Equals the name in the ProjectDocumentCadCommand attribute of the command that performs
        /// the assignment, so the two strings must change together.
        /// </summary>
        protected override string CadCommandName => "ELDEZA_ASSIGN_LEADERS_AND_GRAPHIC_SYMBOL_BY_VIEW_TEMPLATE";
        /// <summary>
        /// Shares this group string with the do-not-assign leaders-and-graphic-symbol builder.
        /// </summary>
        public override string Group => "LeadersAndGraphicSymbolsAssignmentByViewTemplate";
        /// <summary>
        /// Bitwise OR of two flags. A single value therefore asks for both assignments, unlike the
        /// leader-only and symbol-only builders, which each set one flag.
        /// </summary>
        protected override ViewTemplateAssignment Assignment => ViewTemplateAssignment.AssignLeader | ViewTemplateAssignment.AssignGraphicSymbol;
        
        protected override string GetCommandLabel(string checkSymbol)
        {
            // A null symbol throws. Any other string, including an empty one, goes into the
            // localized label.
            Guard.ThrowIf.Argument.IsNull(checkSymbol, nameof(checkSymbol));
            return Strings.AssignLeadersAndGraphicSymbolByViewTemplate(checkSymbol);
        }
    }
}
