/*
 * Describes a function for documentation by name, description, parameter types and return type;
 * the name is marked as not localizable.
 */
using System;
using System.ComponentModel;

namespace Eldeza.ExpressionEvaluator
{
    public interface IDocumentableFunction
    {
        [Localizable(false)]
        string Name { get; }
        string Description { get; }
        Type[] ParameterTypes { get; }
        Type ReturnType { get; }
    }
}
