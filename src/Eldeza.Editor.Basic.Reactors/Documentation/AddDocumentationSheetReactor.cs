/*
 * Adds a new sheet or document view to a documentation set and binds its properties. The base
 * class's sealed CreateView builds the view in a fixed order: it looks up the predefined family
 * description for the subclass's Kind, creates a DWG view in the set under that description's
 * name, sets the document scale, adds the family and a default stamp, and only then calls the
 * subclass's SetUp. Each subclass supplies a Kind, a transaction description and a SetUp that
 * attaches formulas referring to the set, its numbering object or the project. The main-set sheet
 * and document handlers also override CanAddTo to reject a set whose content refuses that Kind.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Views;
using Eldeza.ModelsRepository.Views.Operations;
using Eldeza.ModelsRepository;
using Eldeza.RepositoryCommands.Base;
using Eldeza.ServerUtils.Documentation;
using Eldeza.ServerUtils.Events;
using Eldeza.ServerUtils.Events.Selection;
using Eldeza.ServerUtils;
using Eldeza.ViewDocuments;
using Eldeza.ViewDocuments.CadEngine;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.Editor.Basic.Events;
using Eldeza.Editor.Basic.Reactors.Views;
using Eldeza.Editor.Basic.Reactors.Resources;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Basic.Reactors.Documentation;

/// <summary>Базовый обработчик команды добавления листа комплекта документации (асинхронно/многопоточно).</summary>
/// <typeparam name="TCommand">"Тип команды на добавление листа комплекта документации".</typeparam>
internal abstract class ConcurrentAddDocumentationSheetCommandHandlerBase<TCommand>
    : ConcurrentAddDocumentationSetViewCommandHandlerBase<TCommand>
    where TCommand : ProductCommand, IFallibleRepositoryCommand<EmptyOutput>
{
    /// <summary>Подбирает видовой экран по предопределённому типу от создания.</summary>
    private readonly IConcurrentDwgViewCreator _viewCreator;
    /// <summary>Схема предопределённых типов.</summary>
    private readonly IConcurrentFamilyFacadeSchema _facadeSchema;

    /// <summary>Тип листа комплекта документации.</summary>
    protected abstract DocumentationSubtype Kind { get; }

    /// <summary>Настраивает созданный лист комплекта документации.</summary>
    /// <param name="documentationSet">Комплект документации.</param>
    /// <param name="sheet">Созданный лист комплекта документации.</param>
    /// <param name="command">Команда добавления листа комплекта документации.</param>
    protected abstract void SetUp(IProduct documentationSet, IProductSpaceDwgView sheet, TCommand command);

    /// <summary>Конструктор.</summary>
    /// <param name="repository">Потокобезопасный интерфейс для манипулирования хранилищем объектов.</param>
    /// <param name="viewCreator">Подбирает видовой экран по предопределённому типу от создания.</param>
    /// <param name="facadeSchema">Схема предопределённых типов.</param>
    /// <param name="transactionDescription">Описание транзакции.</param>
    protected ConcurrentAddDocumentationSheetCommandHandlerBase(
        IConcurrentRepository repository, IConcurrentDwgViewCreator viewCreator, IConcurrentFamilyFacadeSchema facadeSchema, TransactionDescription transactionDescription)
        : base(repository, transactionDescription)
    {
        // The base constructor has already received these arguments by the time this body runs, so
        // these checks guard only the two fields assigned below.
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
        Guard.ThrowIf.Argument.IsNull(viewCreator, nameof(viewCreator));
        Guard.ThrowIf.Argument.IsNull(facadeSchema, nameof(facadeSchema));

        // Both fields are assigned once here and are read only by CreateView.
        _viewCreator = viewCreator;
        _facadeSchema = facadeSchema;
    }

    /// <inheritdoc/>
    protected sealed override IProductView CreateView(IProduct documentationSet, TCommand command)
    {
        Guard.ThrowIf.Argument.IsNull(documentationSet, nameof(documentationSet));
        Guard.ThrowIf.Argument.IsNull(command, nameof(command));

        // Kind is mapped to a family type and then to its description; the description's Name
        // becomes the view's name here, and the same description object is attached to the sheet
        // as a family a few lines below.
        var description = _facadeSchema.GetPredefinedFamilyDescription(DocumentationSubtypes.ToFamilyType(Kind));
        var sheet = _viewCreator.CreateView(documentationSet, new ProductDwgViewCreationData(description.Name, false));

        // The scale is written through the IDwgViewParameters family's editable facade, so every
        // sheet kind starts with the same DocumentationSheetDefaults scale before any subclass
        // setup.
        sheet
            .GetPredefinedFamilyOrThrow<IDwgViewParameters>()
            .EditableFacade()
            .SetProperty(p => p.DocumentScale, DocumentationSheetDefaults.DocumentScale);

        // The family and the stamp are added before SetUp runs, so a subclass can read the sheet's
        // predefined families and find them already attached.
        sheet.AddFamilyOrThrow(description);
        // The identity matrix places the default stamp with no offset, rotation or scaling
        // relative to the sheet.
        sheet.AddDefaultStamp(documentationSet, TransformationMatrix.Identity);

        // SetUp is the last step, so subclass formulas can overwrite anything set earlier in this
        // method.
        SetUp(documentationSet, sheet, command);

        // The configured sheet goes back to the base class as the result of CreateView.
        return sheet;
    }
}

/// <summary>Обработчик команды добавления произвольного листа комплекта документации.</summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentAddGenericDocumentationSheetCommandHandler
    : ConcurrentAddDocumentationSheetCommandHandlerBase<AddGenericDocumentationSheetCommand>
{
    /// <summary>Конструктор.</summary>
    /// <param name="repository">Потокобезопасный интерфейс для манипулирования хранилищем объектов.</param>
    /// <param name="viewCreator">Подбирает видовой экран по предопределённому типу от создания.</param>
    /// <param name="facadeSchema">Схема предопределённых типов.</param>
    public ConcurrentAddGenericDocumentationSheetCommandHandler(
        IConcurrentRepository repository, IConcurrentDwgViewCreator viewCreator, IConcurrentFamilyFacadeSchema facadeSchema)
        : base(repository, viewCreator, facadeSchema, TransactionDescription.AddGenericSheet)
    {
        // These checks repeat the ones in the base constructor, which has already run with the
        // same arguments.
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
        Guard.ThrowIf.Argument.IsNull(viewCreator, nameof(viewCreator));
        Guard.ThrowIf.Argument.IsNull(facadeSchema, nameof(facadeSchema));
    }

    /// <inheritdoc/>
    protected override DocumentationSubtype Kind => DocumentationSubtype.Generic;

    /// <inheritdoc/>
    [System.ComponentModel.Localizable(false)]
    protected override void SetUp(IProduct documentationSet, IProductSpaceDwgView sheet, AddGenericDocumentationSheetCommand command)
    {
        Guard.ThrowIf.Argument.IsNull(documentationSet, nameof(documentationSet));
        Guard.ThrowIf.Argument.IsNull(sheet, nameof(sheet));
        Guard.ThrowIf.Argument.IsNull(command, nameof(command));

        // The set's documentation family is wrapped with AsPresence so it can be used as the
        // source object in a formula.
        var d = documentationSet.GetPredefinedFamilyOrThrow<IDocumentationSet>().AsPresence();

        var s = sheet.GetPredefinedFamilyOrThrow<IGenericDocumentationSheet>().EditableFacade();
        // Designation gets a formula that refers to the set's Designation rather than a copied
        // string.
        s.SetFormulaValue(e => e.Designation, d, e => $"{e.Designation}");

        // For a generic sheet the view name is the literal ViewName from the command, whereas the
        // other two handlers derive it from a formula.
        sheet.GetPredefinedFamilyOrThrow<IViewPath>().EditableFacade().SetProperty(v => v.ViewName, command.ViewName);
    }
}

/// <summary>Обработчик команды добавления листа основного комплекта чертежей.</summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentAddMainSetSheetCommandHandler
    : ConcurrentAddDocumentationSheetCommandHandlerBase<AddMainSetSheetCommand>
{
    /// <summary>Конструктор.</summary>
    /// <param name="repository">Потокобезопасный интерфейс для манипулирования хранилищем объектов.</param>
    /// <param name="viewCreator">Подбирает видовой экран по предопределённому типу от создания.</param>
    /// <param name="facadeSchema">Схема предопределённых типов.</param>
    public ConcurrentAddMainSetSheetCommandHandler(
        IConcurrentRepository repository, IConcurrentDwgViewCreator viewCreator, IConcurrentFamilyFacadeSchema facadeSchema)
        : base(repository, viewCreator, facadeSchema, TransactionDescription.AddMainSetSheet)
    {
        // Null dependencies fail here with an argument exception.
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
        Guard.ThrowIf.Argument.IsNull(viewCreator, nameof(viewCreator));
        Guard.ThrowIf.Argument.IsNull(facadeSchema, nameof(facadeSchema));
    }

    /// <inheritdoc/>
    protected override DocumentationSubtype Kind => DocumentationSubtype.MainSetSheet;

    /// <inheritdoc/>
    protected override bool CanAddTo(DocumentationSetContent content, [System.Diagnostics.CodeAnalysis.NotNullWhen(false)] out string? errorMessage)
    {
        // The NotNullWhen(false) attribute promises callers that errorMessage is non-null exactly
        // when the method returns false.
        Guard.ThrowIf.Argument.IsNull(content, nameof(content));

        // The decision rests entirely on content.CanAdd for this handler's Kind; the generic
        // handler does not override CanAddTo and keeps the base behaviour.
        if (content.CanAdd(Kind))
        {
            errorMessage = null;
            return true;
        }
        else
        {
            // A refusal returns false with a localized message for the caller to show.
            errorMessage = Strings.MainSetSheetCannotBeAddedToSetWithMainSetDocuments;
            return false;
        }
    }

    /// <inheritdoc/>
    [System.ComponentModel.Localizable(false)]
    protected override void SetUp(IProduct documentationSet, IProductSpaceDwgView sheet, AddMainSetSheetCommand command)
    {
        Guard.ThrowIf.Argument.IsNull(documentationSet, nameof(documentationSet));
        Guard.ThrowIf.Argument.IsNull(sheet, nameof(sheet));
        Guard.ThrowIf.Argument.IsNull(command, nameof(command));

        // The numbering object of the set is the formula source for Number, PageNumber,
        // StampSheetNumber and StampSheetCount below.
        var numberingPresence = DocumentationSetProduct.GetNumberingPresence(documentationSet);

        // The set's family, as a presence, is the source for the sheet's Designation formula.
        var set = documentationSet.GetPredefinedFamilyOrThrow<IDocumentationSet>().AsPresence();

        // The sheet family is kept both as the facade target and, via AsPresence, as a formula
        // source, so Number can refer to the sheet's own NumberOverride.
        var s = sheet.GetPredefinedFamilyOrThrow<IMainSetSheet>();
        var ss = s.AsPresence();

        // Only Title and the two work-type labels are fixed values; the other five properties get
        // formula text such as SheetOrDocumentNumber(…), where the auto-number list of the set and
        // this sheet's NumberOverride are the two arguments.
        s.EditableFacade()
            .SetProperty(s => s.Title, command.Title)
            .SetFormulaValue(s => s.Number, numberingPresence, ss, (t, s) => $"SheetOrDocumentNumber({t.MainSetSheetOrDocumentAutoNumbers}, {s.NumberOverride})")
            .SetFormulaValue(s => s.PageNumber, numberingPresence, t => $"DocumentationNumbering({t.WholeSetPageNumbers})")
            .SetFormulaValue(s => s.Designation, set, s => $"{s.Designation}")
            .SetFormulaValue(s => s.StampSheetNumber, numberingPresence, t => $"DocumentationNumbering({t.StampSheetNumbers})")
            .SetFormulaValue(s => s.StampSheetCount, numberingPresence, t => $"DocumentationNumbering({t.StampSheetCounts})")
            .SetProperty(s => s.Participant1WorkType, Strings.DeveloperWorkType)
            .SetProperty(s => s.Participant2WorkType, Strings.CheckerWorkType);

        // Participant formulas are attached after the work types are set, using the sheet family
        // and its set.
        DocumentationSheetParticipantFormulas.Set(s, documentationSet);

        // The view name is a concatenation formula: a sheet with Number 3 and Title "Plan" would
        // be named "3. Plan".
        sheet.GetPredefinedFamilyOrThrow<IViewPath>().EditableFacade().SetFormulaValue(v => v.ViewName, ss, s => $"{s.Number} + \". \" + {s.Title}");
    }
}

/// <summary>Обработчик команды добавления документа основного комплекта документации.</summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentAddMainSetDocumentCommandHandler
    : ConcurrentAddDocumentationSheetCommandHandlerBase<AddMainSetDocumentCommand>
{
    /// <summary>Конструктор.</summary>
    /// <param name="repository">Потокобезопасный интерфейс для манипулирования хранилищем объектов.</param>
    /// <param name="viewCreator">Подбирает видовой экран по предопределённому типу от создания.</param>
    /// <param name="facadeSchema">Схема предопределённых типов.</param>
    public ConcurrentAddMainSetDocumentCommandHandler(
        IConcurrentRepository repository, IConcurrentDwgViewCreator viewCreator, IConcurrentFamilyFacadeSchema facadeSchema)
        : base(repository, viewCreator, facadeSchema, TransactionDescription.AddMainSetDocument)
    {
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
        Guard.ThrowIf.Argument.IsNull(viewCreator, nameof(viewCreator));
        Guard.ThrowIf.Argument.IsNull(facadeSchema, nameof(facadeSchema));
    }

    /// <inheritdoc/>
    protected override DocumentationSubtype Kind => DocumentationSubtype.MainSetDocument;

    /// <inheritdoc/>
    protected override bool CanAddTo(DocumentationSetContent content, [System.Diagnostics.CodeAnalysis.NotNullWhen(false)] out string? errorMessage)
    {
        // content is the current makeup of the set and must be non-null.
        Guard.ThrowIf.Argument.IsNull(content, nameof(content));

        if (content.CanAdd(Kind))
        {
            errorMessage = null;
            return true;
        }
        else
        {
            // The document counterpart of the sheet check: when CanAdd refuses MainSetDocument,
            // this message is returned with false.
            errorMessage = Strings.MainSetDocumentCannotBeAddedToSetWithMainSetSheets;
            return false;
        }
    }

    /// <inheritdoc/>
    [System.ComponentModel.Localizable(false)]
    protected override void SetUp(IProduct documentationSet, IProductSpaceDwgView sheet, AddMainSetDocumentCommand command)
    {
        Guard.ThrowIf.Argument.IsNull(documentationSet, nameof(documentationSet));
        Guard.ThrowIf.Argument.IsNull(sheet, nameof(sheet));
        Guard.ThrowIf.Argument.IsNull(command, nameof(command));

        // The project instance is needed only for its Code, which goes into the document's
        // Designation.
        var project = DocumentationSetProduct.GetDocumentationProjectInstance(documentationSet);
        // Unlike a main-set sheet, a document takes only Number and StampSheetCount from the
        // numbering object; it has no PageNumber or StampSheetNumber formula.
        var numberingPresence = DocumentationSetProduct.GetNumberingPresence(documentationSet);

        var d = sheet.GetPredefinedFamilyOrThrow<IMainSetDocument>();
        var dd = d.AsPresence();

        // Designation combines three sources: project Code + "-" + set Mark + "." + document
        // Number, so code "AB", mark "KR" and number 2 give "AB-KR.2".
        d.EditableFacade()
            .SetProperty(d => d.Title, command.Title)
            .SetFormulaValue(d => d.Number, numberingPresence, dd, (t, d) => $"SheetOrDocumentNumber({t.MainSetSheetOrDocumentAutoNumbers}, {d.NumberOverride})")
            .SetFormulaValue(d => d.StampSheetCount, numberingPresence, t => $"DocumentationNumbering({t.StampSheetCounts})")
            .SetFormulaValue(d => d.Designation, project.GetPredefinedFamilyOrThrow<IDocumentationProject>().AsPresence(), documentationSet.GetPredefinedFamilyOrThrow<IDocumentationSet>().AsPresence(), dd, (p, s, d) => $"{p.Code} + \"-\" + {s.Mark} + \".\" + {d.Number}")
            .SetProperty(d => d.Participant1WorkType, Strings.DeveloperWorkType)
            .SetProperty(d => d.Participant2WorkType, Strings.CheckerWorkType);

        // Participant formulas are set the same way as for a main-set sheet.
        DocumentationSheetParticipantFormulas.Set(d, documentationSet);

        // The view name joins Designation and Title with two spaces, so the name follows the
        // Designation built above.
        sheet.GetPredefinedFamilyOrThrow<IViewPath>().EditableFacade().SetFormulaValue(v => v.ViewName, dd, d => $"{d.Designation} + \"  \" + {d.Title}");
    }
}
