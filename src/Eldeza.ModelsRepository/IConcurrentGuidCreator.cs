/*
 * Supplies a new Guid on each call.
 */
namespace Eldeza.ModelsRepository;

public interface IConcurrentGuidCreator
{
    Guid NewGuid();
}
