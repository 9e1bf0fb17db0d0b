/*
 * Handles the command that creates a documentation set inside an existing documentation project.
 * TryExecute checks the target project, then creates an unnamed product carrying the documentation
 * set family. It attaches register and stamp template families to that product and links it to an
 * instance of the project product. Each template id is filled only when the standard products
 * provider offers exactly one product for that template family, and that product is not yet in the
 * repository but can be imported from the program repository. Designation, counts and the product
 * name are set as formulas over presences rather than as fixed text.
 */
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.Views;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.ServerUtils.Documentation;
using Eldeza.ServerUtils.ProgramRepository;
using Eldeza.ServerUtils.ProgramRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;

namespace Eldeza.Editor.Basic.Reactors.Documentation;

/// <summary>
/// One handler instance per project lifetime scope; the two injected services are used only for the
/// standard template lookups below.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentCreateDocumentationSetCommandHandler : ConcurrentRollbackOnFailureCommandHandler<EmptyOutput,
    CreateDocumentationSetCommand>
{
    /// <summary>
    /// Gets or imports standard template products from the program repository into the current
    /// repository, through a cloning access.
    /// </summary>
    private readonly IConcurrentProgramRepositoriesImportHelper _programRepositoriesImportHelper;
    /// <summary>
    /// Provides the standard products grouped by the family type they carry; a template family
    /// qualifies only when its group holds a single product.
    /// </summary>
    private readonly IConcurrentStandardProductsRepositoryDataProvider _standardProducts;

    public ConcurrentCreateDocumentationSetCommandHandler(
        IConcurrentRepository repository,
        IConcurrentProgramRepositoriesImportHelper programRepositoriesImportHelper,
        IConcurrentStandardProductsRepositoryDataProvider standardProducts)
        : base(repository, TransactionDescriptions.TransactionDescription.InsertDocumentationSetTransaction)
    {
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
        Guard.ThrowIf.Argument.IsNull(programRepositoriesImportHelper, nameof(programRepositoriesImportHelper));
        Guard.ThrowIf.Argument.IsNull(standardProducts, nameof(standardProducts));

        _programRepositoriesImportHelper = programRepositoriesImportHelper;
        _standardProducts = standardProducts;
    }

    /// <summary>
    /// Returns false with one error message when the project is missing or is not a documentation
    /// project; otherwise it builds the set and returns true with null messages.
    /// </summary>
    [Localizable(false)]
    protected override bool TryExecute(
        CreateDocumentationSetCommand command,
        RepositoryWriteAccess writeAccess,
        out EmptyOutput output,
        [MaybeNullWhen(true)] out IReadOnlyList<string> errorMessages)
    {
        Guard.ThrowIf.Argument.IsNull(command, nameof(command));

        output = default;

        // A missing product and a product without the documentation project family give the same
        // message and are not told apart.
        if (!writeAccess.TryGetProduct(command.ProjectId, out var project)
            || !project.ContainsPredefinedFamilies<IDocumentationProject>())
        {
            errorMessages = [Strings.MainSetCanBeAddedOnlyToDocumentationProject];
            return false;
        }

        // The empty name is temporary: the product name is bound to the set's designation by the
        // formula further down.
        var shortcut = writeAccess.NewNamedProduct(name: string.Empty);

        var documentationSet = shortcut.AddFamilyOrThrow<IDocumentationSet>();
        var documentationSetPresence = documentationSet.AsPresence();

        // A template id that has no unique, importable standard template is left unset, and
        // creating the set still succeeds.
        AddStandardRegisterTemplates(shortcut, writeAccess);
        AddStandardStampTemplates(shortcut, writeAccess);

        // Adding an instance of the project product to the new set provides the project presence
        // whose Code the designation formula reads.
        var projectInstance = shortcut.NewProductInstance(project)
            .GetPredefinedFamilyOrThrow<IDocumentationProject>();

        var projectPresence = projectInstance.AsPresence();

        var numberingPresence = shortcut.GetNumberingPresence();

        // Designation is a formula built from the project's Code, a hyphen literal and the set's
        // own Mark. The two count properties are formulas copying the matching numbering values.
        documentationSet.EditableFacade()
            .SetProperty(s => s.Mark, command.Mark)
            .SetFormulaValue(s => s.Designation,
                projectPresence,
                documentationSetPresence,
                (p, s) => $"{p.Code} + \"-\" + {s.Mark}")
            .SetFormulaValue(s => s.MainSetSheetOrDocumentCount,
                numberingPresence,
                c => $"{c.MainSetSheetOrDocumentCount}")
            .SetFormulaValue(s => s.WholeSetPageCount,
                numberingPresence,
                c => $"{c.WholeSetPageCount}")
            .SetProperty(s => s.Participant3WorkType, Strings.DepartmentHeadWorkType);

        // Binding the product name to the designation makes the set's visible name follow it, so
        // no separate name is stored.
        shortcut.GetPredefinedFamilyOrThrow<IProductName>()
            .EditableFacade()
            .SetFormulaValue(n => n.Name,
                documentationSetPresence,
                s => $"{s.Designation}");

        errorMessages = null;
        return true;
    }

    /// <summary>
    /// Adds the working drawings and the reference register template families; each id property is
    /// set only when its lookup succeeds and is otherwise left untouched.
    /// </summary>
    private void AddStandardRegisterTemplates(IProduct documentationSet, RepositoryWriteAccess writeAccess)
    {
        var registerTemplates = documentationSet.AddFamilyOrThrow<IWorkingDrawingsRegisterTemplates>()
            .EditableFacade();

        if (TryGetStandardTemplateId<IStandardSheetsRegisterTemplate>(writeAccess,
            out var templateId))
        {
            registerTemplates.SetProperty(templates => templates.SheetsTemplateId,
                templateId);
        }

        // templateId is reused between lookups; a failed lookup resets it to null, but it is read
        // only inside the matching if.
        if (TryGetStandardTemplateId<IStandardDocumentsRegisterTemplate>(writeAccess,
            out templateId))
        {
            registerTemplates.SetProperty(templates => templates.DocumentsTemplateId, templateId);
        }

        var referenceRegisterTemplates = documentationSet.AddFamilyOrThrow<IReferenceAndAttachedDocumentsRegisterTemplates>()
            .EditableFacade();

        if (TryGetStandardTemplateId<IStandardReferencesRegisterTemplate>(writeAccess,
            out templateId))
        {
            referenceRegisterTemplates.SetProperty(templates => templates.RegisterTemplateId,
                templateId);
        }
    }

    /// <summary>
    /// Adds the stamp templates family and tries ten standard stamp template kinds independently,
    /// so a kind that is missing or ambiguous leaves only its own property unset.
    /// </summary>
    private void AddStandardStampTemplates(IProduct documentationSet, RepositoryWriteAccess writeAccess)
    {
        var templates = documentationSet.AddFamilyOrThrow<IDocumentationSetStampTemplates>()
            .EditableFacade();

        SetStandardStampTemplateId<IStandardMainSetTitleStampTemplate>(
            templates,
            descriptions => descriptions.MainSetTitleTemplateId,
            writeAccess);

        SetStandardStampTemplateId<IStandardDocumentTitleStampTemplate>(
            templates,
            descriptions => descriptions.DocumentTitleTemplateId,
            writeAccess);

        SetStandardStampTemplateId<IStandardForm3StampTemplate>(
            templates,
            descriptions => descriptions.Form3TemplateId,
            writeAccess);

        SetStandardStampTemplateId<IStandardForm5StampTemplate>(
            templates,
            descriptions => descriptions.Form5TemplateId,
            writeAccess);

        SetStandardStampTemplateId<IStandardForm6StampTemplate>(
            templates,
            descriptions => descriptions.Form6TemplateId,
            writeAccess);

        SetStandardStampTemplateId<IStandardInventoryStampTemplate>(
            templates,
            descriptions => descriptions.InventoryTemplateId,
            writeAccess);

        SetStandardStampTemplateId<IStandardApprovalStampTemplate>(
            templates,
            descriptions => descriptions.ApprovalTemplateId,
            writeAccess);

        SetStandardStampTemplateId<IStandardSecondApprovalStampTemplate>(
            templates,
            descriptions => descriptions.SecondApprovalTemplateId,
            writeAccess);

        SetStandardStampTemplateId<IStandardThirdApprovalStampTemplate>(
            templates,
            descriptions => descriptions.ThirdApprovalTemplateId,
            writeAccess);

        SetStandardStampTemplateId<IStandardPageNumberingStampTemplate>(
            templates,
            descriptions => descriptions.PageNumberingTemplateId,
            writeAccess);
    }

    /// <summary>
    /// The expression picks which id property of the stamp templates family receives the id found
    /// for TStandardTemplate; nothing is written when the lookup fails.
    /// </summary>
    private void SetStandardStampTemplateId<TStandardTemplate>(
        IFamilyFacadePropertiesSetter<IDocumentationSetStampTemplates> stampTemplates,
        Expression<Func<IDocumentationSetStampTemplates, RepositoryObjectId>> templateId,
        RepositoryWriteAccess writeAccess)
        where TStandardTemplate : class, IPredefinedFamilyFacade
    {
        if (TryGetStandardTemplateId<TStandardTemplate>(writeAccess, out var id))
        {
            stampTemplates.SetProperty(templateId, id);
        }
    }

    /// <summary>
    /// Succeeds only if three steps pass in order: exactly one standard product exists for the
    /// family, no product with that id exists outside the change set, and get-or-import succeeds.
    /// The result is the imported product's repository object id.
    /// </summary>
    private bool TryGetStandardTemplateId<TStandardTemplate>(
        RepositoryWriteAccess writeAccess,
        [MaybeNullWhen(false)] out RepositoryObjectId templateId)
        where TStandardTemplate : class, IPredefinedFamilyFacade
    {
        templateId = null;

        // Short-circuit order matters: templateProductId is meaningful only after the first call
        // succeeds, and import is tried only when no product with that id is found.
        if (!TryGetSingleStandardProductId<TStandardTemplate>(out var templateProductId)

            // if product already exists, try not to establish mapping
            // between existing one and potentially different one from program repository;
            // the user should keep control over it
            || writeAccess.TryGetProduct(templateProductId,
                out _,
                ObjectAccessStrategy.DoNotTryGetFromChangeSet)

            || !_programRepositoriesImportHelper.TryGetOrImportProgramProduct(templateProductId,
                writeAccess.GetCloningRepositoryAccess(),
                out var templateProduct))
        {
            return false;
        }

        templateId = templateProduct.Id.RepositoryObjectId;
        return true;
    }

    /// <summary>
    /// Zero or several standard products for the family both fail; for example, two candidate
    /// templates leave the property unset rather than picking one of them.
    /// </summary>
    private bool TryGetSingleStandardProductId<TStandardTemplate>(out ModelId productId)
        where TStandardTemplate : class, IPredefinedFamilyFacade
    {
        productId = default;

        if (!_standardProducts.GetProductsByFamilies().TryGetValue(
                typeof(TStandardTemplate),
                out ConstantList<IProgramProductData> standardProducts)
            || standardProducts.Count != 1)
        {
            return false;
        }

        // The single product's ModelId is used by the caller both for the existence check and for
        // the import.
        productId = standardProducts[0].ProductId.ModelId;
        return true;
    }
}
