/*
 * Marker attribute for classes that provide additional object snap points.
 */
namespace Eldeza.CadViewDocuments;

[AttributeUsage(AttributeTargets.Class)]
internal sealed class AdditionalOsnapPointsProviderAttribute : Attribute
{
}
