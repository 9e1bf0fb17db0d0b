/*
 * Marker attribute with no data, allowed on classes only and not inherited.
 */
using System;

namespace Eldeza.CadContextMenu.Attributes;

[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class MenuCommandBuilderAttribute : Attribute
{
}
