using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using System.Diagnostics.CodeAnalysis;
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

    /// <summary>
    /// The creator whose DataType is the given data type; false when none is registered for it.
    /// </summary>
    public bool TryGetCreator(Type dataType, [MaybeNullWhen(false)] out IViewRepresentationCreator creator)
    {
        return _creators.TryGetValue(dataType, out creator);
    }
}
