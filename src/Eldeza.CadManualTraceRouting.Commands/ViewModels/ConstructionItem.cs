/*
 * An immutable record pairing a construction's display name and tree path with its product
 * instance id.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadManualTraceRouting.Commands.ViewModels;

public sealed record class ConstructionItem(
    string             DisplayName,
    string             PathInTree,
    ProductInstanceId  ConstructionId );
