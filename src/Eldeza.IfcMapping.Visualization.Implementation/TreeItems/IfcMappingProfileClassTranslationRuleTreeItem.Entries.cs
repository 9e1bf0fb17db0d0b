using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcMapping.Visualization.Implementation.TreeItems
{
    /// <summary>
    /// The class rule's choice of IFC classes: which entries are free, and the entry of a stored class.
    /// </summary>
    internal sealed partial class IfcMappingProfileClassTranslationRuleTreeItem
    {
        /// <summary>
        /// Gives the entry of the class among the version's classes, or, for a class the version does
        /// not list, an entry of its own (not among the available ones, so the rule shows it as invalid).
        /// </summary>
        internal IfcClassEntry ResolveIfcClassEntry(IfcObjectClass objectClass)
        {
            if (_availableIfcClassEntries.TryGetValue(objectClass, out var entry))
            {
                return entry;
            }

            return new IfcClassEntry(objectClass, new IfcClassInfo(objectClass.Name));
        }

        /// <summary>
        /// Disables the entries of the classes another class rule of the same version already maps to.
        /// </summary>
        internal void UpdateIfcClassEntriesAvailability()
        {
            foreach (var entry in _availableIfcClassEntries.Values)
            {
                entry.IsEnabled = !_objectClassUsageProvider.IsUsedBySibling(this, entry.Class);
            }
        }
    }
}
