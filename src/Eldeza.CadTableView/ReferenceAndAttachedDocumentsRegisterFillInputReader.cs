/*
 * Builds the fill input for the reference and attached documents register from the register
 * content and its template entries. A missing register template, or one without data, makes it
 * return false instead of throwing. The container creates one instance per request within the
 * application lifetime scope.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache.Documentation;

namespace Eldeza.CadTableView;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ReferenceAndAttachedDocumentsRegisterFillInputReader
    : DocumentationRegisterFillInputReaderBase<ReferenceAndAttachedDocumentsRegisterTemplateEntries>
{
    protected override bool TryCreateInput(
        DocumentationRegisterContent content,
        ReferenceAndAttachedDocumentsRegisterTemplateEntries templates,
        [MaybeNullWhen(false)] out DocumentationRegisterFillInput input)
    {
        Guard.ThrowIf.Argument.IsNull(content);
        Guard.ThrowIf.Argument.IsNull(templates);

        // A null RegisterTemplate and a null GetData result both end here with false and a null
        // input.
        if (templates.RegisterTemplate?.GetData() is not { } registerTemplate)
        {
            input = null;
            return false;
        }

        input = new ReferenceAndAttachedDocumentsRegisterFillInput(content, registerTemplate);
        return true;
    }
}
