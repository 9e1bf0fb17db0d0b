/*
 * Generic base for handlers that create a joint elements selection profile product. The creation
 * base opens the transaction and creates the named product with no kind, and this class then adds
 * the profile family given by TProfileType.
 */
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.JointElementsSelectionProfile;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Editor.Basic.Reactors.Product;

public abstract class ConcurrentCreateJointElementsSelectionProfileCommandHandler<TProfileType, TCommand> : ConcurrentCreateProductCommandHandlerBase<TCommand> where TProfileType : class, IJointElementsSelectionProfile, ISingleFamilyFacade where TCommand : CreateJointElementsSelectionProfileCommand
{
    protected ConcurrentCreateJointElementsSelectionProfileCommandHandler(IConcurrentRepository repository)
        : base(repository, TransactionDescription.AddingProduct, null)
    {
        Guard.ThrowIf.Argument.IsNull(repository);
    }

    protected sealed override void SetupProduct(RepositoryWriteAccess access, IProduct product, TCommand input)
    {
        Guard.ThrowIf.Argument.IsNull(product);
        // Because this override is sealed, derived handlers choose the family only through
        // TProfileType and cannot replace this setup step.
        product.AddFamilyOrThrow<TProfileType>();
    }
}
