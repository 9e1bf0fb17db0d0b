/*
 * Reads the fill input for the reference and attached documents register. It builds the one
 * register template named by the set's templates facade and pairs it with content read from the
 * set's views. The base class resolves the templates facade before calling this override. A
 * missing or unparsable template makes the read return false, which the caller reports as template
 * not found.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Resources;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.Products;
using Eldeza.TableView.ProfileDataBuilding;
using Prisarix.Common.Guard;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding.DocumentationRegisters;

/// <summary>
/// Reads <see cref="IReferenceAndAttachedDocumentsRegister"/> instances from a documentation set.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ReferenceAndAttachedDocumentsRegisterExportReader :
    DocumentationRegisterExportReaderBase<
        IReferenceAndAttachedDocumentsRegister,
        IReferenceAndAttachedDocumentsRegisterTemplates>
{
    public ReferenceAndAttachedDocumentsRegisterExportReader(
        IConcurrentTableTemplateBuilder templateBuilder)
        : base(templateBuilder)
    {
        ThrowIf.Argument.IsNull(templateBuilder);
    }

    /// <summary>
    /// Used as the register part of the export name for every entry this reader produces.
    /// </summary>
    public override string RegisterName => Strings.ReferenceAndAttachedDocumentsRegister;

    protected override bool TryRead(
        IRepositoryReadAccess readAccess,
        IReadOnlyProduct documentationSet,
        IReferenceAndAttachedDocumentsRegisterTemplates templates,
        [MaybeNullWhen(false)] out DocumentationRegisterFillInput input)
    {
        ThrowIf.Argument.IsNull(readAccess);
        ThrowIf.Argument.IsNull(documentationSet);
        ThrowIf.Argument.IsNull(templates);

        // The template is built first, so the views are only read when a template exists.
        // TryBuildTemplate fails both when no product has that id and when the product does not
        // parse as a table template.
        if (!TryBuildTemplate(
            readAccess,
            templates.RegisterTemplateId,
            out var registerTemplate))
        {
            input = null;
            return false;
        }

        // The content depends only on the set's views, not on the template, so the same content
        // would come from any template.
        var content = DocumentationRegisterContentReader.Read(documentationSet);

        // Both the content and the register template are needed to fill this register.
        input = new ReferenceAndAttachedDocumentsRegisterFillInput(
            content,
            registerTemplate);
        return true;
    }
}
