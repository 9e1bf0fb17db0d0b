using System;
using System.CodeDom.Compiler;

namespace Eldeza.ExpressionEvaluator
{
    [GeneratedCode("T4", "unknown")]
    public interface ICustomFunction<out TResult> : ICustomFunction, IDocumentableFunction
    {
        TResult Evaluate(ExpressionEvaluationContext evaluationContext);
        Type IDocumentableFunction.ReturnType => typeof(TResult);
        Type[] IDocumentableFunction.ParameterTypes => new Type[] {};
    }

    [GeneratedCode("T4", "unknown")]
    public interface ICustomFunction<in TArg1, out TResult> : ICustomFunction, IDocumentableFunction
    {
        TResult Evaluate(ExpressionEvaluationContext evaluationContext, TArg1 arg1);
        Type IDocumentableFunction.ReturnType => typeof(TResult);
        Type[] IDocumentableFunction.ParameterTypes => new[] {typeof(TArg1), };
    }

    [GeneratedCode("T4", "unknown")]
    public interface ICustomFunction<in TArg1, in TArg2, out TResult> : ICustomFunction, IDocumentableFunction
    {
        TResult Evaluate(ExpressionEvaluationContext evaluationContext, TArg1 arg1, TArg2 arg2);
        Type IDocumentableFunction.ReturnType => typeof(TResult);
        Type[] IDocumentableFunction.ParameterTypes => new[] {typeof(TArg1), typeof(TArg2), };
    }

    [GeneratedCode("T4", "unknown")]
    public interface ICustomFunction<in TArg1, in TArg2, in TArg3, out TResult> : ICustomFunction, IDocumentableFunction
    {
        TResult Evaluate(ExpressionEvaluationContext evaluationContext, TArg1 arg1, TArg2 arg2, TArg3 arg3);
        Type IDocumentableFunction.ReturnType => typeof(TResult);
        Type[] IDocumentableFunction.ParameterTypes => new[] {typeof(TArg1), typeof(TArg2), typeof(TArg3), };
    }

    [GeneratedCode("T4", "unknown")]
    public interface ICustomFunction<in TArg1, in TArg2, in TArg3, in TArg4, out TResult> : ICustomFunction, IDocumentableFunction
    {
        TResult Evaluate(ExpressionEvaluationContext evaluationContext, TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4);
        Type IDocumentableFunction.ReturnType => typeof(TResult);
        Type[] IDocumentableFunction.ParameterTypes => new[] {typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), };
    }

    [GeneratedCode("T4", "unknown")]
    public interface ICustomFunction<in TArg1, in TArg2, in TArg3, in TArg4, in TArg5, out TResult> : ICustomFunction, IDocumentableFunction
    {
        TResult Evaluate(ExpressionEvaluationContext evaluationContext, TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4, TArg5 arg5);
        Type IDocumentableFunction.ReturnType => typeof(TResult);
        Type[] IDocumentableFunction.ParameterTypes => new[] {typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5), };
    }

    [GeneratedCode("T4", "unknown")]
    public interface ICustomFunction<in TArg1, in TArg2, in TArg3, in TArg4, in TArg5, in TArg6, out TResult> : ICustomFunction, IDocumentableFunction
    {
        TResult Evaluate(ExpressionEvaluationContext evaluationContext, TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4, TArg5 arg5, TArg6 arg6);
        Type IDocumentableFunction.ReturnType => typeof(TResult);
        Type[] IDocumentableFunction.ParameterTypes => new[] {typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5), typeof(TArg6), };
    }
}
