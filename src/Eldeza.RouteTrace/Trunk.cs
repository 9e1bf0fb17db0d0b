/*
 * Pairs a from and a to connection point instance, with the value equality of a record struct.
 */
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.RouteTrace;

public readonly record struct Trunk(ConnectionPointInstance TrunkFrom, ConnectionPointInstance TrunkTo)
{
}
