/*
 * Reads the fill input for the working drawings register. Unlike the reference and attached
 * documents reader, it needs two templates from the set's templates facade, one for sheets and one
 * for documents. If both build, it pairs them with content read from the set's views. The base
 * class resolves the templates facade first, and any failed template makes the read return false,
 * which the caller reports as template not found.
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
/// Reads <see cref="IWorkingDrawingsRegister"/> instances from a documentation set.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class WorkingDrawingsRegisterExportReader :
    DocumentationRegisterExportReaderBase<
        IWorkingDrawingsRegister,
        IWorkingDrawingsRegisterTemplates>
{
    public WorkingDrawingsRegisterExportReader(
        IConcurrentTableTemplateBuilder templateBuilder)
        : base(templateBuilder)
    {
        ThrowIf.Argument.IsNull(templateBuilder);
    }

    /// <summary>
    /// Used as the register part of the export name for every entry this reader produces.
    /// </summary>
    public override string RegisterName => Strings.WorkingDrawingsRegister;

    protected override bool TryRead(
        IRepositoryReadAccess readAccess,
        IReadOnlyProduct documentationSet,
        IWorkingDrawingsRegisterTemplates templates,
        [MaybeNullWhen(false)] out DocumentationRegisterFillInput input)
    {
        ThrowIf.Argument.IsNull(readAccess);
        ThrowIf.Argument.IsNull(documentationSet);
        ThrowIf.Argument.IsNull(templates);

        // Because of the short-circuit ||, a failed sheets template means the documents template
        // is never attempted. Both templates must build for the read to succeed.
        if (!TryBuildTemplate(
                readAccess,
                templates.SheetsTemplateId,
                out var sheetsTemplate) ||
            !TryBuildTemplate(
                readAccess,
                templates.DocumentsTemplateId,
                out var documentsTemplate))
        {
            input = null;
            return false;
        }

        // The set's views are read only after both templates have been built.
        var content = DocumentationRegisterContentReader.Read(documentationSet);

        // Both templates are passed to the fill input, the sheets template first, together with
        // the set content.
        input = new WorkingDrawingsRegisterFillInput(
            content,
            sheetsTemplate,
            documentsTemplate);
        return true;
    }
}
