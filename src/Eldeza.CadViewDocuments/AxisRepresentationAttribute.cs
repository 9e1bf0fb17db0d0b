/*
 * Marker attribute for axis representation classes picked up by registration.
 */
namespace Eldeza.CadViewDocuments;

[AttributeUsage(AttributeTargets.Class)]
internal sealed class AxisRepresentationAttribute : Attribute
{
}
