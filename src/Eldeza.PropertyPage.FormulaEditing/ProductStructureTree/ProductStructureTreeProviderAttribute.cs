/*
 * Marks classes to register as product structure tree providers; subclasses are not marked.
 */
namespace Eldeza.PropertyPage.FormulaEditing.ProductStructureTree;

[AttributeUsage(AttributeTargets.Class, Inherited = false)]
internal sealed class ProductStructureTreeProviderAttribute : Attribute
{
}
