/*
 * Declares an empty sealed attribute named EmbeddedAttribute, usable on any target.
 */
namespace Microsoft.CodeAnalysis;

sealed class EmbeddedAttribute : Attribute { }
