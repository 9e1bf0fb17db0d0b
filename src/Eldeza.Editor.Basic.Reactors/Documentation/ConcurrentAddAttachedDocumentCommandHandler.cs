/*
 * Fills in the predefined families of a newly created attached-document sheet inside a
 * documentation set. The handler joins a shared base for adding documentation sheets and passes it
 * its own transaction description and subtype. The base calls SetUp with the set, the sheet and
 * the command. SetUp writes the command's values onto the attached-document family and ties its
 * sheet count, designation and participant data to formulas over the set and its project. It then
 * derives the sheet view's name from the document's own designation and title.
 */
using System.ComponentModel;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.Editor.Basic.Reactors.Views;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.IfcMapping;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.ServerUtils.Documentation;
using Eldeza.ViewDocuments;

namespace Eldeza.Editor.Basic.Reactors.Documentation;

/// <summary>
/// One instance is shared within each project lifetime scope.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentAddAttachedDocumentCommandHandler : ConcurrentAddDocumentationSheetCommandHandlerBase<AddAttachedDocumentCommand>
{
    public ConcurrentAddAttachedDocumentCommandHandler(IConcurrentRepository repository,
                                                       IConcurrentDwgViewCreator viewCreator,
                                                       IConcurrentFamilyFacadeSchema facadeSchema) : base(repository,
                                                                                                          viewCreator,
                                                                                                          facadeSchema,
                                                                                                          TransactionDescription.AddAttachedDocument)
    {
        Guard.ThrowIf.Argument.IsNull(repository);
        Guard.ThrowIf.Argument.IsNull(viewCreator);
        Guard.ThrowIf.Argument.IsNull(facadeSchema);
    }

    /// <summary>
    /// Identifies the sheets made here as attached documents.
    /// </summary>
    protected override DocumentationSubtype Kind => DocumentationSubtype.AttachedDocument;

    /// <summary>
    /// The formula texts built below are expressions, not user-facing text; only the two work-type
    /// values come from localized resources.
    /// </summary>
    [Localizable(false)]
    protected override void SetUp(IProduct documentationSet, IProductSpaceDwgView sheet, AddAttachedDocumentCommand command)
    {
        Guard.ThrowIf.Argument.IsNull(documentationSet);
        Guard.ThrowIf.Argument.IsNull(sheet);
        Guard.ThrowIf.Argument.IsNull(command);

        var project = documentationSet.GetDocumentationProjectInstance();
        // Throws if the new sheet lacks an attached-document family; its presence handle is kept
        // because both the designation and the view-name formulas refer to it.
        var attachedDocument = sheet.GetPredefinedFamilyOrThrow<IAttachedDocument>();
        var attachedDocImport = attachedDocument.AsPresence();

        // Type code and title are stored as plain values, while sheet count and designation are
        // formulas, so they follow later changes to the set numbering, project code or set mark;
        // the designation joins project code, set mark and type code with "-" and ".", so code P1,
        // mark AR and type PZ give P1-AR.PZ.
        _ = attachedDocument.EditableFacade()
                            .SetProperty(p => p.DocumentTypeCode, command.DocumentTypeCode)
                            .SetProperty(p => p.Title, command.Title)
                            .SetFormulaValue(p => p.StampSheetCount, documentationSet.GetNumberingPresence(), t => $"DocumentationNumbering({t.StampSheetCounts})")
                            .SetFormulaValue(a => a.Designation,
                                             project.GetPredefinedFamilyOrThrow<IDocumentationProject>().AsPresence(),
                                             documentationSet.GetPredefinedFamilyOrThrow<IDocumentationSet>().AsPresence(),
                                             attachedDocImport,
                                             (p, s, a) => $"{p.Code} + \"-\" + {s.Mark} + \".\" + {a.DocumentTypeCode}")
                            .SetProperty(p => p.Participant1WorkType, Resources.Strings.DeveloperWorkType)
                            .SetProperty(p => p.Participant2WorkType, Resources.Strings.CheckerWorkType);

        DocumentationSheetParticipantFormulas.Set(attachedDocument, documentationSet);
        // The view name is a formula over the document's designation and title, separated by two
        // spaces, so renaming the document also renames its view.
        _ = sheet.GetPredefinedFamilyOrThrow<IViewPath>()
                 .EditableFacade()
                 .SetFormulaValue(v => v.ViewName, attachedDocImport, a => $"{a.Designation} + \"  \" + {a.Title}");
    }
}
