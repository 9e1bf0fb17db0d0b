using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using System.Diagnostics.Contracts;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// Indexes the representation creators by their DataType. Two creators with the same DataType are a
/// conflict in the keyed collection.
/// </summary>
internal sealed class DocumentRepresentationCreators
{
    private readonly ConstantDictionary<Type, IViewRepresentationCreator> _creators;

    public DocumentRepresentationCreators(IEnumerable<IViewRepresentationCreator> creators)
    {
        Guard.ThrowIf.Argument.IsNull(creators);
        Contract.EndContractBlock();

        _creators = creators.ToConstantDictionary(x => x.DataType);
    }
}
