/*
 * Marker attribute for function generator classes; it can only be placed on classes and is not
 * inherited by subclasses.
 */
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.Generators;

[AttributeUsage(AttributeTargets.Class, Inherited = false)]
[ReflectionCollectedContract("EldezaApi")]
internal sealed class CustomFunctionGeneratorAttribute : Attribute
{
}
