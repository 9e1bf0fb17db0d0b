using Prisarix.Common.ValueObjects.Common;

using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.CommandHandlers;

/// <summary>
/// Carries all local context for the traversal.
/// </summary>
/// <param name="CollapsedTransformation">
/// All transformation matrix from local origin to IFC container origin.
/// </param>
/// <param name="ParentNodeInstanceId">
/// The id of the top-most instance of the current visited node.
/// </param>
/// <param name="ParentNodeInheritedSystemId">
/// The id of the last encountered parent system.
/// </param>
/// <param name="NestedAffiliationContext">
/// Where nested components should be assigned.
/// </param>
/// <param name="ParentNodeContainer">
/// The spatial container of the current visited node in the relationship tree.
/// </param>
internal sealed record IfcExportTraverserContext(
    TransformationMatrix CollapsedTransformation,
    InstanceId ParentNodeInstanceId,
    InstanceId? ParentNodeInheritedSystemId,
    IfcExportConstructionAffiliationContext NestedAffiliationContext,
    IfcExportSpatialContainer? ParentNodeContainer);
