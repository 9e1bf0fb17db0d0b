/*
 * Wraps a temporary view representation in a mediator typed to the same representation, so callers
 * keep its concrete class type.
 */
namespace Eldeza.CadViewEntities.TemporaryEntity
{
    public interface
        IConcurrentTemporaryViewRepresentationMediatorFactory
    {
        ITemporaryViewRepresentationMediator<TRepresentation>
            Create<TRepresentation>(TRepresentation representation)
            where TRepresentation : class, ITemporaryViewRepresentation;
    }
}
