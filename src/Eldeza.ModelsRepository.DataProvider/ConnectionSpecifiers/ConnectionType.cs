/*
 * Distinguishes read connections from write connections with two enum values.
 */
namespace Eldeza.ModelsRepository.DataProvider.ConnectionSpecifiers;

public enum ConnectionType
{
    Read,
    Write,
}
