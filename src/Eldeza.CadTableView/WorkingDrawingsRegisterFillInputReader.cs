/*
 * Supplies fill input for the working drawings register. It takes the register content and
 * requires both the sheet template and the document template from the template entries.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.CadTableView;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class WorkingDrawingsRegisterFillInputReader :
    DocumentationRegisterFillInputReaderBase<WorkingDrawingsRegisterTemplateEntries>
{
    /// <summary>
    /// Returns false when either template is missing. A null entry and an entry whose GetData
    /// yields null are treated the same way. Both templates must be present before any input is
    /// created.
    /// </summary>
    protected override bool TryCreateInput(
        DocumentationRegisterContent content,
        WorkingDrawingsRegisterTemplateEntries templates,
        [MaybeNullWhen(false)] out DocumentationRegisterFillInput input)
    {
        Guard.ThrowIf.Argument.IsNull(content);

        Guard.ThrowIf.Argument.IsNull(templates);

        TableTemplate? sheetTemplate = templates.Sheets?.GetData();
        TableTemplate? documentTemplate = templates.Documents?.GetData();

        if (sheetTemplate is null || documentTemplate is null)
        {
            input = null;
            return false;
        }

        input = new WorkingDrawingsRegisterFillInput(content, sheetTemplate, documentTemplate);
        return true;
    }
}
