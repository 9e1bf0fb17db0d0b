/*
 * Writes, as C# source text, the body of each logging proxy member. The three public entry points
 * all feed one body writer and differ only in the two flags they pass. The written body reads
 * names it never declares: a `_logger` field, `Stopwatch`, `Exception`, and the local named by
 * `ReturnValue`, which must come from the proceed statement.
 */
using Eldeza.Interceptors.Proxy.Generation.Emitters.Utils;
using Eldeza.Interceptors.Proxy.Generation.Utils;
using Microsoft.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace Eldeza.Interceptors.Proxy.Generation.Emitters.CallLogger;

/// <summary>
/// Body of a logging proxy member: logs the call with its arguments, then what it returns and its
/// time, or the exception it throws (rethrown). An async method returning a task is logged when
/// the task ends, and the caller gets the task itself.
/// </summary>
[Localizable(false)]
internal sealed class CallLoggerProxyBodyEmitter : IProxyBodyEmitter
{
    /// <summary>
    /// The name of the local that holds the target's result in the written code; both the
    /// return-value log and the final return statement read it.
    /// </summary>
    private const string ReturnValue = GeneratorProperties.ReturnValueName;

    /// <inheritdoc />
    public void EmitMethodBody(StringBuilder source, IMethodSymbol interfaceMethod, INamedTypeSymbol interceptableClass, string proceedFormat, ImmutableArray<IParameterSymbol> skip = default)
    {
        // The class's implementation supplies the async flag and the return type, since only the
        // implementing method, not the interface member, carries `async`.
        var classMethod = interceptableClass.FindImplementationForInterfaceMember(interfaceMethod) as IMethodSymbol;
        // A class that does not implement the interface member stops generation here with the
        // guard's exception.
        Guard.ThrowIf.Argument.IsNull(classMethod, nameof(classMethod));

        // Only an async ValueTask method is awaited (the proxy method is async then); an async
        // method returning a task is logged when the task ends.
        var returnsTask = !interfaceMethod.ReturnsVoid && interfaceMethod.ReturnType.MetadataName.IsTaskType();
        // An `async` method returning `Task<int>` gives hasAwait false and logsTaskEnd true. An
        // `async ValueTask` method gives hasAwait true. A non-async method returning `Task` gives
        // both false and is logged as soon as it hands back the task.
        EmitBody(source, interfaceMethod, classMethod, interceptableClass, classMethod.IsAsyncValueTaskMethod(), classMethod.IsAsync() && returnsTask, proceedFormat, skip);
    }

    /// <inheritdoc />
    public void EmitPropertyGetBody(StringBuilder source, IMethodSymbol getter, INamedTypeSymbol interceptableClass, string proceedFormat, ImmutableArray<IParameterSymbol> skip)
        => EmitBody(source, getter, getter, interceptableClass, false, false, proceedFormat, skip);

    /// <inheritdoc />
    public void EmitPropertySetBody(StringBuilder source, IMethodSymbol setter, INamedTypeSymbol interceptableClass, string proceedFormat, ImmutableArray<IParameterSymbol> skip)
        => EmitBody(source, setter, setter, interceptableClass, false, false, proceedFormat, skip);

    /// <summary>
    /// Property accessors pass the accessor as both interface and class method, and they never
    /// await or watch a task.
    /// </summary>
    private static void EmitBody(StringBuilder source, IMethodSymbol interfaceMethod, IMethodSymbol classMethod, INamedTypeSymbol interceptableClass,
        bool hasAwaitKeyword, bool logsTaskEnd, string proceedFormat, ImmutableArray<IParameterSymbol> skip)
    {
        // The name in every log entry is the class display name plus the member name, such as
        // `Ns.Foo.get_Value` for a getter.
        source.AppendLine($"var __methodName = \"{interceptableClass.ToDisplayString()}.{interfaceMethod.Name}\";");
        source.AppendLine("var __arguments = new System.Text.StringBuilder();");
        // Out parameters have no value before the call, so they are not logged.
        foreach (var parameter in interfaceMethod.Parameters.Where(p => p.RefKind != RefKind.Out))
        {
            // The tripled braces leave one interpolation hole in the written string. So `int
            // count` becomes ``Append($"int count = {…} ")``, with `GetTypeValue` producing the
            // expression and a trailing space separating entries.
            source.AppendLine($"__arguments.Append($\"{parameter.Type} {parameter.Name} = {{{EmittersUtils.GetTypeValue(parameter.Type, parameter.GeneratedName())}}} \");");
        }

        source.AppendLine("_logger.Debug(\"{MethodName} is called {Arguments}\", __methodName, __arguments.ToString());");
        // The stopwatch starts after the entry log, so building and logging the arguments is not
        // timed.
        source.AppendLine("var __stopwatch = Stopwatch.StartNew();");
        source.AppendLine("try");
        using (source.PlaceBrace())
        {
            // The proceed statement sits inside try, so any exception the target throws reaches
            // the catch below.
            source.AppendLine($"{interfaceMethod.GetProceedStatement(classMethod, hasAwaitKeyword, proceedFormat, skip)};");
            var returnType = interfaceMethod.GetReturnType(classMethod);
            // In the task path the stopwatch is not stopped here; the continuation stops it when
            // the task ends.
            if (logsTaskEnd)
            {
                EmitTaskEndLogging(source);
            }
            else
            {
                source.AppendLine("__stopwatch.Stop();");
                // For a void member there is no return-value local, so the message omits it.
                source.AppendLine(returnType is null
                    ? "_logger.Debug(\"{MethodName} returns for {ElapsedTime} ms\", __methodName, __stopwatch.ElapsedMilliseconds);"
                    : $"_logger.Debug(\"{{MethodName}} returns {{ReturnValue}} for {{ElapsedTime}} ms\", __methodName, {EmittersUtils.GetTypeValue(returnType, ReturnValue)}, __stopwatch.ElapsedMilliseconds);");
            }

            // In the task path this returns the original task, so the caller awaits the target's
            // task and not the continuation.
            if (returnType is not null)
            {
                source.AppendLine($"return {ReturnValue};");
            }
        }

        source.AppendLine("catch (Exception __exception)");
        using (source.PlaceBrace())
        {
            source.AppendLine("_logger.Warning(\"{MethodName} throws {@Exception}\", __methodName, __exception);");
            // A bare `throw;` rethrows the caught exception with its original stack trace after
            // the warning is logged.
            source.AppendLine("throw;");
        }
    }

    /// <summary>
    /// Logs the end of the returned task without awaiting it; a null task is logged as an error
    /// and returned as it is.
    /// </summary>
    private static void EmitTaskEndLogging(StringBuilder source)
    {
        // A null task cannot take a continuation, so it is only logged and then returned as null.
        source.AppendLine($"if ({ReturnValue} == null)");
        using (source.PlaceBrace())
        {
            source.AppendLine("_logger.Error(\"{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?\", __methodName);");
        }

        source.AppendLine("else");
        using (source.PlaceBrace())
        {
            // The task returned by `ContinueWith` is discarded, so nothing awaits the logging.
            source.AppendLine($"{ReturnValue}.ContinueWith(__completedTask =>");
            using (source.PlaceBrace())
            {
                source.AppendLine("__stopwatch.Stop();");
                // Cancellation is checked first, so a canceled task is logged as canceled and
                // never as a fault.
                source.AppendLine("if (__completedTask.IsCanceled)");
                using (source.PlaceBrace())
                {
                    source.AppendLine("_logger.Debug(\"{MethodName} was canceled after {ElapsedTime} ms\", __methodName, __stopwatch.ElapsedMilliseconds);");
                }

                source.AppendLine("else if (__completedTask.IsFaulted)");
                using (source.PlaceBrace())
                {
                    source.AppendLine("_logger.Warning(\"{MethodName} throws {@Exception}\", __methodName, __completedTask.Exception);");
                }

                source.AppendLine("else");
                using (source.PlaceBrace())
                {
                    source.AppendLine("_logger.Debug(\"{MethodName} returns for {ElapsedTime} ms\", __methodName, __stopwatch.ElapsedMilliseconds);");
                }
            }

            // ExecuteSynchronously asks for the logging to run on the thread that completes the
            // task rather than on a scheduled one.
            source.AppendLine(", TaskContinuationOptions.ExecuteSynchronously);");
        }
    }
}
