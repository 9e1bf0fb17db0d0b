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
    internal sealed  class CallLoggerForConcurrentUpdateDwgViewTemplateCommandHandler : Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<Eldeza.RepositoryCommands.Base.EmptyOutput, Eldeza.Editor.Basic.Events.Product.UpdateDwgViewTemplateCommand>
    {
        private readonly Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler __item0;
		
		private readonly Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<Eldeza.RepositoryCommands.Base.EmptyOutput, Eldeza.Editor.Basic.Events.Product.UpdateDwgViewTemplateCommand> __item1;
		
		private readonly Prisarix.Common.Logging.ILogger _logger;

        internal CallLoggerForConcurrentUpdateDwgViewTemplateCommandHandler
        (
            object  @__value,             Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(@__value, nameof(@__value));

			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;			
			__item0 = (Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler)@__value;
			__item1 = (Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<Eldeza.RepositoryCommands.Base.EmptyOutput, Eldeza.Editor.Basic.Events.Product.UpdateDwgViewTemplateCommand>)@__value;
        }

        public bool TryHandle(Eldeza.Editor.Basic.Events.Product.UpdateDwgViewTemplateCommand input, [MaybeNullWhen(false)] out Eldeza.RepositoryCommands.Base.EmptyOutput output)
        {
            string methodFullName = "Eldeza.Editor.Basic.Reactors.Product.ConcurrentUpdateDwgViewTemplateCommandHandler.TryHandle";
            
            var builder = new StringBuilder();
            builder.Append($"Eldeza.Editor.Basic.Events.Product.UpdateDwgViewTemplateCommand input = {input} ");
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
