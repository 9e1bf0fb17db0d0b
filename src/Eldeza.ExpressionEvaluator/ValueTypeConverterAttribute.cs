/*
 * Class-only marker attribute that carries no data, tagged as a reflection-collected contract.
 */
using System;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ExpressionEvaluator
{
    [AttributeUsage(AttributeTargets.Class)]
    [ReflectionCollectedContract("EldezaApi")]
    public sealed class ValueTypeConverterAttribute : Attribute
    {
    }
}
