/*
 * Runs InterceptorsProxyGenerator on small sample classes marked InstancePerRequest and exercises
 * two proxies it emits for each. The call logger forwards calls to the target and logs each call
 * and its return. The dispose guard refuses calls after disposal and, when disposed, waits for a
 * task a call has returned. The proxies are built by reflection through non-public constructors
 * that take the target and, for the logger, an ILogger; RecordingLogger keeps the formats and
 * values for the checks. A further test shows that a proxy already present in the source is not
 * generated again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Eldeza.Interceptors.Proxy.Generation;
using Microsoft.CodeAnalysis;
using Xunit;
using Prisarix.Common.Logging;

namespace Eldeza.Generators.Tests;

public sealed class InterceptorsProxyGenerationTests
{
    /// <summary>
    /// ConcurrentCounter.Add returns value + 1, so a call with 2 gives 3 through any proxy that
    /// forwards.
    /// </summary>
    private const string Counter = """
        using Eldeza.Core.Container.Attributes;
        using Prisarix.Scaffolding;
        namespace Sample;
        public interface ICounter { int Add(int value); }
        [InstancePerRequest(typeof(object))]
        public sealed class ConcurrentCounter : BaseDisposable, ICounter { public int Add(int value) => value + 1; }

        """;

    [Fact]
    public void A_registered_class_gets_a_call_logger_proxy_that_forwards_and_logs_each_call()
    {
        var (output, _) = GeneratorRun.Run(new InterceptorsProxyGenerator().AsSourceGenerator(), Counter);
        var assembly = GeneratorRun.Load(output);
        var logger = new RecordingLogger();

        var proxy = Create(assembly, "Sample.CallLoggerForConcurrentCounter", logger);

        // Add(proxy, 2) reaches the target, which returns 3; the logger then holds two entries,
        // one logged before the call and one after it.
        Assert.Equal(3, Add(proxy, 2));
        Assert.Equal(new[] { "{MethodName} is called {Arguments}", "{MethodName} returns {ReturnValue} for {ElapsedTime} ms" }, logger.Formats);
        // The arguments come as one piece of text naming type, parameter and value, here int value
        // = 2; the return value comes as the boxed 3.
        Assert.Contains("int value = 2", logger.Values);
        Assert.Contains(3, logger.Values);
    }

    [Fact]
    public void The_dispose_guard_proxy_refuses_calls_once_disposed()
    {
        var (output, _) = GeneratorRun.Run(new InterceptorsProxyGenerator().AsSourceGenerator(), Counter);
        var proxy = Create(GeneratorRun.Load(output), "Sample.GuardFromConcurrentDisposeForConcurrentCounter", null);

        ((IDisposable)proxy).Dispose();

        // Reflection wraps any exception thrown inside the invoked method, so the
        // ObjectDisposedException is the inner exception.
        var thrown = Assert.Throws<TargetInvocationException>(() => Add(proxy, 2));
        Assert.IsType<ObjectDisposedException>(thrown.InnerException);
    }

    [Fact]
    public void The_dispose_guard_proxy_waits_for_a_task_returned_by_a_method_that_is_not_async()
    {
        const string worker = """
            using System.Threading.Tasks;
            using Eldeza.Core.Container.Attributes;
            using Prisarix.Scaffolding;
            namespace Sample;
            public interface IWorker { Task Run(Task work); }
            [InstancePerRequest(typeof(object))]
            public sealed class ConcurrentWorker : BaseDisposable, IWorker { public Task Run(Task work) => work; }

            """;
        var (output, _) = GeneratorRun.Run(new InterceptorsProxyGenerator().AsSourceGenerator(), worker);
        var assembly = GeneratorRun.Load(output);
        var target = Activator.CreateInstance(assembly.GetType("Sample.ConcurrentWorker")!)!;
        var proxy = Activator.CreateInstance(assembly.GetType("Sample.GuardFromConcurrentDisposeForConcurrentWorker")!, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { target }, null)!;
        var work = new System.Threading.Tasks.TaskCompletionSource();

        proxy.GetType().GetMethod("Run")!.Invoke(proxy, new object[] { work.Task });
        var disposing = System.Threading.Tasks.Task.Run(() => ((IDisposable)proxy).Dispose());

        // While the task returned by Run is still incomplete, Dispose must keep blocking, so a 300
        // ms wait times out; once the task completes, Dispose must finish within 10 seconds.
        Assert.False(disposing.Wait(TimeSpan.FromMilliseconds(300)));
        work.SetResult();
        Assert.True(disposing.Wait(TimeSpan.FromSeconds(10)));
    }

    [Fact]
    public void A_committed_proxy_stays_and_is_not_generated_again()
    {
        var committed = Counter + """
            [Eldeza.Interceptors.InterceptorProxyClass]
            internal sealed class CallLoggerForConcurrentCounter : ICounter { public int Add(int value) => value; }
            """;

        var (output, result) = GeneratorRun.Run(new InterceptorsProxyGenerator().AsSourceGenerator(), committed);

        // Only the dispose guard is generated, because a class marked InterceptorProxyClass with
        // the call logger's name is already present; the combined output must still compile
        // without errors.
        Assert.Equal(new[] { "Sample.GuardFromConcurrentDisposeForConcurrentCounter.g.cs" },
            result.GeneratedTrees.Select(tree => System.IO.Path.GetFileName(tree.FilePath)));
        Assert.Empty(output.GetDiagnostics().Where(d => d.Severity == DiagnosticSeverity.Error));
    }

    private static object Create(Assembly assembly, string proxyName, ILogger? logger)
    {
        var target = Activator.CreateInstance(assembly.GetType("Sample.ConcurrentCounter")!)!;
        // The dispose guard's constructor takes only the target and the call logger's takes the
        // target and a logger, so a null logger selects the guard.
        var arguments = logger is null ? new[] { target } : new[] { target, logger };
        return Activator.CreateInstance(assembly.GetType(proxyName)!, BindingFlags.Instance | BindingFlags.NonPublic, null, arguments, null)!;
    }

    private static int Add(object proxy, int value) => (int)proxy.GetType().GetMethod("Add")!.Invoke(proxy, new object[] { value })!;

    private sealed class RecordingLogger : ILogger
    {
        public List<string> Formats { get; } = new();
        public List<object?> Values { get; } = new();

        public void Log(LogEventLevel level, string message) => Formats.Add(message);
        public void Log<T>(LogEventLevel level, string format, T parameter) => Log(level, format, new object?[] { parameter });
        public void Log<T1, T2>(LogEventLevel level, string format, T1 parameter1, T2 parameter2) => Log(level, format, new object?[] { parameter1, parameter2 });
        public void Log<T1, T2, T3>(LogEventLevel level, string format, T1 parameter1, T2 parameter2, T3 parameter3) => Log(level, format, new object?[] { parameter1, parameter2, parameter3 });

        public void Log(LogEventLevel level, string format, params object?[] parameters)
        {
            Formats.Add(format);
            // Text values are trimmed before they are kept, so checks compare against strings with
            // no leading or trailing whitespace.
            Values.AddRange(parameters.Select(p => p is string text ? text.Trim() : p));
        }
    }
}
