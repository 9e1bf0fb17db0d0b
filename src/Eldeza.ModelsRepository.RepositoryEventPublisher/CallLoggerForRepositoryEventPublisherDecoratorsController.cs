/*
 * Logs each call to a decorator-stack controller and forwards it to one wrapped object that
 * implements both the controller interface and the publishers-provider interface. Every member
 * follows the same sequence: a Debug line with name and arguments, a Stopwatch-timed call through
 * __item0, then a Debug line with elapsed milliseconds and any return value. If the wrapped call
 * fails, the wrapper instead logs a Warning and rethrows. The TopPublisher getter is logged like a
 * method, so each read of the current top of the stack produces its own pair of Debug lines.
 * Results and exceptions pass through unchanged, so wrapping adds logging without altering the
 * wrapped object's behaviour.
 */
using Eldeza.Container;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Interceptors;
using Guard;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ModelsRepository.RepositoryEventPublisher;

#region RepositoryEventPublisherDecoratorsController

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForRepositoryEventPublisherDecoratorsController : IRepositoryEventPublisherDecoratorsController, IRepositoryEventPublishersProvider
{
    private readonly IRepositoryEventPublisherDecoratorsController __item0;
    private readonly IRepositoryEventPublishersProvider __item1;
    private readonly ILogger _logger;

    internal CallLoggerForRepositoryEventPublisherDecoratorsController(object __value, ILogger logger)
    {
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        // Both casts must succeed on the same object; passing an object that implements only one
        // of the interfaces fails here with InvalidCastException.
        __item0 = (IRepositoryEventPublisherDecoratorsController)__value;
        __item1 = (IRepositoryEventPublishersProvider)__value;
    }

    public TDecorator PushDecoratorToTop<TDecorator>(IFactory<TDecorator> decoratorFactory) where TDecorator : IRepositoryEventPublisherDecorator
    {
        const string __methodName = "Eldeza.ModelsRepository.RepositoryEventPublisher.RepositoryEventPublisherDecoratorsController.PushDecoratorToTop";
        var __arguments = new StringBuilder();
        // The factory is formatted with its own ToString, while the type text is a fixed literal,
        // so the log reads IFactory<TDecorator> whatever concrete decorator type is requested.
        __arguments.Append($"Eldeza.Container.IFactory<TDecorator> decoratorFactory = {decoratorFactory} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            TDecorator __returnValue = __item0.PushDecoratorToTop(decoratorFactory);
            stopwatch.Stop();
            // The decorator just pushed is written to the log, so a later RemoveDecorator or
            // GetNestedPublisher line can be matched to this push when the decorator's ToString
            // tells instances apart.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, stopwatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    public void RemoveDecorator(IRepositoryEventPublisherDecorator decorator)
    {
        const string __methodName = "Eldeza.ModelsRepository.RepositoryEventPublisher.RepositoryEventPublisherDecoratorsController.RemoveDecorator";
        var __arguments = new StringBuilder();
        __arguments.Append($"Eldeza.ModelsRepository.RepositoryEventPublisher.IRepositoryEventPublisherDecorator decorator = {decorator} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            // RemoveDecorator returns nothing, so only the elapsed time follows; a decorator the
            // wrapped controller does not know surfaces as the Warning line below.
            __item0.RemoveDecorator(decorator);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    public IRepositoryEventPublisherInternal GetNestedPublisher(IRepositoryEventPublisherDecorator decorator)
    {
        const string __methodName = "Eldeza.ModelsRepository.RepositoryEventPublisher.RepositoryEventPublisherDecoratorsController.GetNestedPublisher";
        var __arguments = new StringBuilder();
        __arguments.Append($"Eldeza.ModelsRepository.RepositoryEventPublisher.IRepositoryEventPublisherDecorator decorator = {decorator} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            var __returnValue = __item0.GetNestedPublisher(decorator);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, stopwatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    public IRepositoryEventPublisherInternal TopPublisher
    {
        get
        {
            // A property getter is logged under its accessor name get_TopPublisher, with an empty
            // argument string.
            const string __methodName = "Eldeza.ModelsRepository.RepositoryEventPublisher.RepositoryEventPublisherDecoratorsController.get_TopPublisher";
            var __arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                var __returnValue = __item0.TopPublisher;
                stopwatch.Stop();
                // The current top publisher is passed to the logger as a value, so its ToString
                // appears in every line logged for this read.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }
}
#endregion
