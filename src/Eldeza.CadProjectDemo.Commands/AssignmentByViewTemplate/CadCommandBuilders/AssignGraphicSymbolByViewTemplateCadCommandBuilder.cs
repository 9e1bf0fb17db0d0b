/*
 * Supplies the context-menu entry for assigning graphic symbols by view template. It sets the
 * name, command name, group, assignment flag and label text, and passes its four dependencies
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
    internal sealed class AssignGraphicSymbolByViewTemplateCadCommandBuilder : FamilyByViewTemplateAssignPossibilityCadCommandBuilder
    {
        public AssignGraphicSymbolByViewTemplateCadCommandBuilder(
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

        public override string Name => nameof(AssignGraphicSymbolByViewTemplateCadCommandBuilder);
        /// <summary>
        /// Equals the name in the ProjectDocumentCadCommand attribute of the command that performs
        /// the assignment, so the two strings must change together.
        /// </summary>
        protected override string CadCommandName => "ELDEZA_ASSIGN_GRAPHIC_SYMBOL_BY_VIEW_TEMPLATE";
        /// <summary>
        /// Shares this group string with the do-not-assign graphic symbol builder.
        /// </summary>
        public override string Group => "GraphicSymbolsAssignmentByViewTemplate";
        /// <summary>
        /// A single flag here; the combined leaders-and-symbol builder ORs it with AssignLeader.
        /// </summary>
        protected override ViewTemplateAssignment Assignment => ViewTemplateAssignment.AssignGraphicSymbol;
        
        protected override string GetCommandLabel(string checkSymbol)
        {
            // A null symbol throws. Any other string, including an empty one, is passed into the
            // localized label.
            Guard.ThrowIf.Argument.IsNull(checkSymbol, nameof(checkSymbol));
            return Strings.AssignGraphicSymbolByViewTemplate(checkSymbol);
        }
    }
}
