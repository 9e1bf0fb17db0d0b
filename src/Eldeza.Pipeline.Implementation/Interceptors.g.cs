#nullable enable
#pragma warning disable
namespace Eldeza.Pipeline.Implementation
{
    using Prisarix.Common.Logging;

    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClass]
    internal sealed class CallLoggerForPipeline : global::System.IDisposable, global::Eldeza.Pipeline.Implementation.IPipeline
    {
        internal CallLoggerForPipeline(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, "__value");
            global::Guard.ThrowIf.Argument.IsNull(logger, "logger");
            this._logger = logger;
            this.__item0 = (global::System.IDisposable)__value;
            this.__item1 = (global::Eldeza.Pipeline.Implementation.IPipeline)__value;
        }

        public void Dispose()
        {
            const global::System.String methodName = "Eldeza.Pipeline.Implementation.Pipeline.Dispose";
            global::System.Text.StringBuilder argsBuilder = new global::System.Text.StringBuilder();
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, argsBuilder.ToString());
            var sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item0.Dispose();
                sw.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
            }
            catch (global::System.Exception e)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }

        public void Invalidate(global::System.Collections.Generic.IReadOnlyList<global::Eldeza.Pipeline.Implementation.IBlockController> changedControllers)
        {
            const global::System.String methodName = "Eldeza.Pipeline.Implementation.Pipeline.Invalidate";
            global::System.Text.StringBuilder argsBuilder = new global::System.Text.StringBuilder();
            argsBuilder.Append($"System.Collections.Generic.IReadOnlyList<Eldeza.Pipeline.Implementation.IBlockController> changedControllers = {changedControllers} ");

            this._logger.Debug("{MethodName} is called {Arguments}", methodName, argsBuilder.ToString());
            var sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item1.Invalidate(changedControllers);
                sw.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
            }
            catch (global::System.Exception e)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }

        public void WaitAllBlocksFinish()
        {
            const global::System.String methodName = "Eldeza.Pipeline.Implementation.Pipeline.WaitAllBlocksFinish";
            global::System.Text.StringBuilder argsBuilder = new global::System.Text.StringBuilder();
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, argsBuilder.ToString());
            var sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item1.WaitAllBlocksFinish();
                sw.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
            }
            catch (global::System.Exception e)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }

        public global::System.Boolean WaitIdle(global::System.TimeSpan timeout)
        {
            const global::System.String methodName = "Eldeza.Pipeline.Implementation.Pipeline.WaitIdle";
            global::System.Text.StringBuilder argsBuilder = new global::System.Text.StringBuilder();
            argsBuilder.Append($"System.TimeSpan timeout = {timeout} ");

            this._logger.Debug("{MethodName} is called {Arguments}", methodName, argsBuilder.ToString());
            var sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = this.__item1.WaitIdle(timeout);
                sw.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception e)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }

        private readonly global::System.IDisposable __item0;
        private readonly global::Eldeza.Pipeline.Implementation.IPipeline __item1;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
    }
}
#pragma warning restore
#nullable restore
