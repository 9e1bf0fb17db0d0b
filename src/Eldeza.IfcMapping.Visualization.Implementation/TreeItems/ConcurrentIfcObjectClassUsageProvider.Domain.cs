/*
 * Answers whether the IFC object class of a class translation rule is already taken by another
 * rule. It does this by passing the question to the profile version item that encloses the rule,
 * and one instance exists per project lifetime scope.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.ModelsRepository.DataProvider;
namespace Eldeza.IfcMapping.Visualization.Implementation.TreeItems
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentIfcObjectClassUsageProvider : IConcurrentIfcObjectClassUsageProvider
    {
        public bool IsUsedBySibling(IfcMappingProfileClassTranslationRuleTreeItem owner, IfcObjectClass objectClass)
        {
            Guard.ThrowIf.Argument.IsNull(owner, nameof(owner));
            return owner.GetParentOrThrow<IIfcMappingProfileVersionTreeItem>().IsIfcObjectClassUsedBySibling((IIfcMappingProfileClassTranslationRuleTreeItem)owner, objectClass);
        }
    }
}
