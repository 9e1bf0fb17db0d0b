/*
 * Supplies the context-menu entry that excludes graphic symbols from view template assignment. It
 * sets the name, command name, group, the ExcludeGraphicSymbol flag and the label text, and passes
 * its four dependencies unchanged to the shared builder base.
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
    internal sealed class DoNotAssignGraphicSymbolByViewTemplateCadCommandBuilder : FamilyByViewTemplateAssignPossibilityCadCommandBuilder
    {
        public DoNotAssignGraphicSymbolByViewTemplateCadCommandBuilder(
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

        public override string Name => nameof(DoNotAssignGraphicSymbolByViewTemplateCadCommandBuilder);
        /// <summary>
        /// Equals the name registered by DoNotAssignGraphicSymbolByViewTemplateCadCommand's
        /// attribute, so the two strings must change together.
        /// </summary>
        protected override string CadCommandName => "ELDEZA_DO_NOT_ASSIGN_GRAPHIC_SYMBOL_BY_VIEW_TEMPLATE";
        /// <summary>
        /// The same group string as the assign graphic symbol builder, which pairs the assign entry
        /// with its exclude counterpart.
        /// </summary>
        public override string Group => "GraphicSymbolsAssignmentByViewTemplate";
        /// <summary>
        /// Matches the Assignment that the do-not-assign graphic symbol command sends.
        /// </summary>
        protected override ViewTemplateAssignment Assignment => ViewTemplateAssignment.ExcludeGraphicSymbol;
        
        protected override string GetCommandLabel(string checkSymbol)
        {
            // A null symbol throws. Any other string, including an empty one, goes into the
            // localized label.
            Guard.ThrowIf.Argument.IsNull(checkSymbol, nameof(checkSymbol));
            return Strings.DoNotAssignGraphicSymbolByViewTemplate(checkSymbol);
        }
    }
}
