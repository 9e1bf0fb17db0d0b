/*
 * Group keys for view-template assignment commands in the context menu. nameof makes each value
 * equal to its member name, so renaming a member also changes its key.
 */
namespace Eldeza.CadProjectDemo.Commands;

internal static class ContextMenuGroups
{
    public const string LeadersAssignmentByViewTemplate = nameof(LeadersAssignmentByViewTemplate);
    public const string GraphicSymbolsAssignmentByViewTemplate = nameof(GraphicSymbolsAssignmentByViewTemplate);
    public const string LeadersAndGraphicSymbolsAssignmentByViewTemplate = nameof(LeadersAndGraphicSymbolsAssignmentByViewTemplate);
}
