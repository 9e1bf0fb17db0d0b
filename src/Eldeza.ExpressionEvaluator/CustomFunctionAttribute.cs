/*
 * Class-only marker attribute that carries no data, itself tagged as a reflection-collected
 * contract.
 */
using System;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ExpressionEvaluator
{
    [AttributeUsage(AttributeTargets.Class)]
    [ReflectionCollectedContract("EldezaApi")]
    public sealed class CustomFunctionAttribute : Attribute
    {
    }
}
