/*
 * Builds documentation register block preparers, one per templates type. The constructor indexes
 * every injected input reader by the TemplatesType it reports. Create looks up the reader for
 * TTemplates, casts it to the generic reader interface, and passes it to a new preparer together
 * with the shared register composer and a filler newly made by the filler factory.
 */
using Eldeza.CadViewDocuments;
using Eldeza.TableView.Render;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Guard;

namespace Eldeza.CadTableView;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentDocumentationRegisterBlockPreparerFactory : IConcurrentDocumentationRegisterBlockPreparerFactory
{
    private readonly IConcurrentDocumentationRegisterRenderStructureComposer _registerComposer;
    private readonly IConcurrentPlacedTablePagesFillerFactory _fillerFactory;
    private readonly ConstantDictionary<Type, IDocumentationRegisterFillInputReader> _inputReaders;

    public ConcurrentDocumentationRegisterBlockPreparerFactory(IConcurrentDocumentationRegisterRenderStructureComposer registerComposer, IConcurrentPlacedTablePagesFillerFactory fillerFactory, IEnumerable<IDocumentationRegisterFillInputReader> inputReaders)
    {
        Guard.ThrowIf.Argument.IsNull(registerComposer);
        Guard.ThrowIf.Argument.IsNull(fillerFactory);
        Guard.ThrowIf.Argument.IsNull(inputReaders);

        _registerComposer = registerComposer;
        _fillerFactory = fillerFactory;
        // The lookup in Create uses the exact Type as key, so only templates types with an
        // injected reader can be served, and a base or derived type does not match.
        _inputReaders = inputReaders.ToConstantDictionary(reader => reader.TemplatesType);
    }

    public ITableBlockPreparer<DocumentationRegisterFillEntries<TTemplates>> Create<TTemplates>()
        where TTemplates : class
    {
        // The reader registered for the templates type fills the register; each preparer gets its
        // own filler.
        var inputReader = (IDocumentationRegisterFillInputReader<TTemplates>)_inputReaders[typeof(TTemplates)];
        return new DocumentationRegisterBlockPreparer<TTemplates>(_registerComposer, _fillerFactory.Create(), inputReader);
    }
}
