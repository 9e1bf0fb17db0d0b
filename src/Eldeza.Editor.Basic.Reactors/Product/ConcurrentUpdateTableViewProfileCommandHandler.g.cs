namespace Eldeza.Editor.Basic.Reactors.Product
{
    using System;
	using System.Diagnostics;
	using System.Text;
	using System.Diagnostics.CodeAnalysis;
	using Eldeza.Editor.Basic.Events.Product;
	using Prisarix.Common.Logging;

    [System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed  class CallLoggerForConcurrentUpdateTableViewProfileCommandHandler : Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<Eldeza.TableView.TableViewTranslationMap, Eldeza.Editor.Basic.Events.Product.UpdateTableViewProfileCommand>
    {
        private readonly Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler __item0;
		
		private readonly Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<Eldeza.TableView.TableViewTranslationMap, Eldeza.Editor.Basic.Events.Product.UpdateTableViewProfileCommand> __item1;
		
		private readonly Prisarix.Common.Logging.ILogger _logger;

        internal CallLoggerForConcurrentUpdateTableViewProfileCommandHandler
        (
            object  @__value,             Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(@__value, nameof(@__value));

			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;			
			__item0 = (Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler)@__value;
			__item1 = (Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<Eldeza.TableView.TableViewTranslationMap, Eldeza.Editor.Basic.Events.Product.UpdateTableViewProfileCommand>)@__value;
        }

        public bool TryHandle(Eldeza.Editor.Basic.Events.Product.UpdateTableViewProfileCommand input, [MaybeNullWhen(false)] out Eldeza.TableView.TableViewTranslationMap output)
        {
            string methodFullName = "Eldeza.Editor.Basic.Reactors.Product.ConcurrentUpdateTableViewProfileCommandHandler.TryHandle";
            
            var builder = new StringBuilder();
            builder.Append($"Eldeza.Editor.Basic.Events.Product.UpdateTableViewProfileCommand input = {input} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodFullName, builder.ToString());
            
            Stopwatch stopwatch = Stopwatch.StartNew();
            
            try
            {
                var result = __item1.TryHandle(input, out output);
                
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodFullName, result, stopwatch.ElapsedMilliseconds);
                
                return result;
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodFullName, e);
                throw;
            }
        }
    }
}
