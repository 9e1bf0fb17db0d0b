using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.TableView.ProfileDataBuilding;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding.DocumentationRegisters;

/// <summary>
/// Provides common functionality for documentation register export readers.
/// </summary>
/// <typeparam name="TRegister">The documentation register facade type.</typeparam>
/// <typeparam name="TTemplates">The predefined facade with templates required by the register.</typeparam>
internal abstract class DocumentationRegisterExportReaderBase<TRegister, TTemplates> :
    IDocumentationRegisterExportReader
    where TRegister : class, IDocumentationRegister
    where TTemplates : class, IPredefinedFamilyFacade, ISingleFamilyFacade
{
    /// <summary>
    /// Turns template products into table templates for the derived readers through
    /// TryBuildTemplate.
    /// </summary>
    private readonly IConcurrentTableTemplateBuilder _templateBuilder;

    /// <summary>
    /// Gets the register name without document suffix.
    /// </summary>
    public abstract string RegisterName { get; }

    /// <summary>
    /// Reads data required to fill a specific documentation register.
    /// </summary>
    /// <param name="readAccess">Repository read access used to read source objects.</param>
    /// <param name="documentationSet">Read-only documentation set product.</param>
    /// <param name="templates">Predefined templates used to fill the register.</param>
    /// <param name="input">Immutable input data required to fill the register.</param>
    /// <returns>True when the fill input is available; otherwise, false.</returns>
    protected abstract bool TryRead(
        IRepositoryReadAccess readAccess,
        IReadOnlyProduct documentationSet,
        TTemplates templates,
        [MaybeNullWhen(false)] out DocumentationRegisterFillInput input);

    /// <summary>
    /// Initializes the register export reader.
    /// </summary>
    /// <param name="templateBuilder">The table template builder used to build source templates.</param>
    protected DocumentationRegisterExportReaderBase(IConcurrentTableTemplateBuilder templateBuilder)
    {
        ThrowIf.Argument.IsNull(templateBuilder);

        _templateBuilder = templateBuilder;
    }

    /// <summary>
    /// Collects target view instances of this register grouped by documentation set and pagination.
    /// </summary>
    /// <param name="view">The target view to inspect.</param>
    /// <returns>A dictionary from set/pagination pair to register family ids.</returns>
    public ConstantDictionary<DocumentationSetWithPagination, ConstantList<FamilyId>.Builder>
        GetRegisterIdsBySetAndPagination(IReadOnlyProductView view)
    {
        // Registers with the same set id and an equal pagination share one group, since the record
        // struct compares by value.
        ThrowIf.Argument.IsNull(view);

        var registerIdsBySetAndPagination =
            ConstantDictionary.CreateBuilder<DocumentationSetWithPagination, ConstantList<FamilyId>.Builder>();

        foreach (var register in view.GetPredefinedFacades<TRegister>())
        {
            var registerId = register.DocumentationSetId;
            var pagination = register.ToPagination();
            var setWithPagination = new DocumentationSetWithPagination(registerId, pagination);

            // The builder for a group is made on first use, so each group always holds at least
            // one family id.
            registerIdsBySetAndPagination
                .GetOrAdd(setWithPagination, () => ConstantList.CreateBuilder<FamilyId>())
                .Add(register.FamilyId);
        }

        // The per-group lists stay as builders; the caller makes them constant when it uses them.
        return registerIdsBySetAndPagination.MoveToConstant();
    }

    /// <summary>
    /// Reads data required to fill a specific documentation register.
    /// </summary>
    /// <param name="readAccess">Repository read access used to read source objects.</param>
    /// <param name="documentationSet">Read-only documentation set product.</param>
    /// <param name="input">Immutable input data required to fill the register.</param>
    /// <returns>True when the fill input is available; otherwise, false.</returns>
    public bool TryRead(
        IRepositoryReadAccess readAccess,
        IReadOnlyProduct documentationSet,
        [MaybeNullWhen(false)] out DocumentationRegisterFillInput input)
    {
        // Checks happen before the facade lookup, so null arguments throw instead of yielding
        // false.
        ThrowIf.Argument.IsNull(readAccess);
        ThrowIf.Argument.IsNull(documentationSet);

        // A set without the template facade cannot fill this register and yields no input rather
        // than an error.
        if (!documentationSet.TryGetPredefinedFacade<TTemplates>(out var templates))
        {
            input = null;
            return false;
        }

        return TryRead(readAccess, documentationSet, templates, out input);
    }

    /// <summary>
    /// Tries to build a table template from a template product.
    /// </summary>
    /// <param name="readAccess">Repository read access used to read source objects.</param>
    /// <param name="templateId">Identifier of the template source to read.</param>
    /// <param name="template">Built table template when available; otherwise, <see langword="null" />.</param>
    /// <returns><see langword="true" /> when the template is available; otherwise, <see langword="false" />.</returns>
    protected bool TryBuildTemplate(
        IRepositoryReadAccess readAccess,
        RepositoryObjectId templateId,
        [MaybeNullWhen(false)] out TableTemplate template)
    {
        ThrowIf.Argument.IsNull(readAccess);
        ThrowIf.Argument.IsNull(templateId);

        // Both a missing product and a product that does not parse as a table template yield false
        // with a null template.
        if (readAccess.TryGetProduct(new ProductId(templateId), out var templateProduct))
        {
            var parsed = templateProduct.TryGetTableTemplateBuildInput(
                out var templateBuildInput);

            if (parsed)
            {
                // The builder is called only after parsing succeeds.
                template = _templateBuilder.Build(templateBuildInput);
                return true;
            }
        }

        template = null;
        return false;
    }
}
