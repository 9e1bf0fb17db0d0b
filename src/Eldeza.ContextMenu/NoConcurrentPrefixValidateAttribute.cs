/*
 * Marker attribute with no members, itself tagged with the MeansNoConcurrentPrefixValidate marker.
 */
using System;

namespace Eldeza.ContextMenu;

[MeansNoConcurrentPrefixValidate]
public sealed class NoConcurrentPrefixValidateAttribute:Attribute
{
}
