/*
 * Marker attribute with no members; the C# compiler hides types marked with it from assemblies
 * that reference this one, and AttributeUsage lists where it may be applied.
 */
namespace Microsoft.CodeAnalysis;

[global::System.AttributeUsage(
    global::System.AttributeTargets.Class
  | global::System.AttributeTargets.Struct
  | global::System.AttributeTargets.Enum
  | global::System.AttributeTargets.Constructor
  | global::System.AttributeTargets.Method
  | global::System.AttributeTargets.Property
  | global::System.AttributeTargets.Field
  | global::System.AttributeTargets.Event
  | global::System.AttributeTargets.Interface
  | global::System.AttributeTargets.Delegate)]
sealed internal class EmbeddedAttribute : global::System.Attribute { }
