/*
 * Immutable value pair of a product name and its instance count, compared by value.
 */
namespace Eldeza.CadAutomaticTraceRouting.Commands.ViewModels;

internal readonly record struct ProductNameWithInstancesCount(string ProductName, int InstancesCount);
