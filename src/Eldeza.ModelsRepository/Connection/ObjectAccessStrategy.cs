/*
 * Chooses which objects a lookup covers; Available is the default on every access method that
 * takes a strategy.
 */
namespace Eldeza.ModelsRepository.Connection;

public enum ObjectAccessStrategy
{
    Available,
    Deprecated,
    Any
}
