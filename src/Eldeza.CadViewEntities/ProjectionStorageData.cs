/*
 * Pairs an optional concurrent projection provider with the top representation id that projections
 * target.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Projection;

namespace Eldeza.CadViewEntities;

public readonly record struct ProjectionStorageData(IConcurrentProjectionProvider? ProjectionProvider, InstanceId TargetTopRepresentationId);
