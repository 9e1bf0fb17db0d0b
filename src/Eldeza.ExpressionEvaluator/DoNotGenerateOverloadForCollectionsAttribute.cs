/*
 * Class-only marker attribute that carries no data.
 */
using System;

namespace Eldeza.ExpressionEvaluator
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DoNotGenerateOverloadForCollectionsAttribute : Attribute
    {
    }
}
