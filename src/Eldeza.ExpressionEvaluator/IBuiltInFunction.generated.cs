using System;
using System.CodeDom.Compiler;

namespace Eldeza.ExpressionEvaluator
{
    [GeneratedCode("T4", "unknown")]
    public interface IBuiltInFunction<in TArg1, out TResult> : IBuiltInFunction, IDocumentableFunction
    {
        Type IDocumentableFunction.ReturnType => typeof(TResult);
        Type[] IDocumentableFunction.ParameterTypes => new[] {typeof(TArg1), };
    }

    [GeneratedCode("T4", "unknown")]
    public interface IBuiltInFunction<in TArg1, in TArg2, out TResult> : IBuiltInFunction, IDocumentableFunction
    {
        Type IDocumentableFunction.ReturnType => typeof(TResult);
        Type[] IDocumentableFunction.ParameterTypes => new[] {typeof(TArg1), typeof(TArg2), };
    }
}
