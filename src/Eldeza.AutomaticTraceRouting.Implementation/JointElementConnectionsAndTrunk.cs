/*
 * Holds a joint element's From and To connection parameters together with its trunk length as a
 * value type.
 */
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.AutomaticTraceRouting.Implementation;

internal readonly record struct JointElementConnectionsAndTrunk(in ConnectionPointParameters From,
                                                                in ConnectionPointParameters To,
                                                                Distance TrunkLength);
