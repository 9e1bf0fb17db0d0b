/*
 * Turns documentation register fill input into a table render structure in two steps. First
 * NewTable builds an intermediate DocumentationRegisterTable from the input. Then
 * ToRenderStructure passes that table to the injected table composer and adds any section
 * separator rows to the result.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Guard;

namespace Eldeza.TableView.Render;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
public sealed partial class ConcurrentDocumentationRegisterRenderStructureComposer : IConcurrentDocumentationRegisterRenderStructureComposer
{
    private readonly IConcurrentTableRenderStructureComposer _composer;

    private readonly ConstantDictionary<Type, IDocumentationRegisterTableBuilder> _tableBuilders;

    public ConcurrentDocumentationRegisterRenderStructureComposer(
        IConcurrentTableRenderStructureComposer composer,
        IEnumerable<IDocumentationRegisterTableBuilder> tableBuilders)
    {
        Guard.ThrowIf.Argument.IsNull(composer);
        Guard.ThrowIf.Argument.IsNull(tableBuilders);

        _composer = composer;
        // Builders are indexed by the input type each one declares. This lets one composer serve
        // several concrete kinds of DocumentationRegisterFillInput.
        _tableBuilders = tableBuilders.ToConstantDictionary(static builder => builder.InputType);
    }

    public TableRenderStructure Compose(DocumentationRegisterFillInput input)
    {
        Guard.ThrowIf.Argument.IsNull(input);

        return NewTable(input).ToRenderStructure(_composer);
    }
}
