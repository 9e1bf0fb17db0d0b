/*
 * Immutable positional record pairing a Url string with an OpenExisting flag.
 */
namespace Eldeza.ModelsRepository;

public sealed record ExternalRepositoryConfiguration(string Url, bool OpenExisting);
