/*
 * Decorates a creator of message strings about instance class translation rules. Each of its two
 * methods forwards to the wrapped creator and logs the call, the returned string and the elapsed
 * milliseconds at debug level. Exceptions are logged as a warning and rethrown, so the wrapper
 * changes no result.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.IfcMapping;
using Eldeza.Interceptors;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Import.CommandHandlers;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForInstanceClassTranslationRuleMessageCreator : IInstanceClassTranslationRuleMessageCreator
{
    /// <summary>
    /// This is the wrapped creator that builds the actual messages; it is set once in the
    /// constructor and never replaced.
    /// </summary>
    private readonly IInstanceClassTranslationRuleMessageCreator __item0;
    
    private readonly ILogger _logger;
    
    internal CallLoggerForInstanceClassTranslationRuleMessageCreator(IInstanceClassTranslationRuleMessageCreator __value, ILogger logger)
    {
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }
    
    /// <summary>
    /// Returns exactly the inner creator's string, which is also passed to the logger as
    /// ReturnValue, so the whole message becomes part of the debug entry.
    /// </summary>
    public string CreateProductsWithInstancesMatchingDifferentRulesMessage(
        ConstantList<ProductWithInstancesMatchingDifferentRules> productsWithInstancesMatchingDifferentRules,
        IIfcMappingProfile mappingProfile)
    {
        var method_ = 
            "Eldeza.Import.CommandHandlers.InstanceClassTranslationRuleMessageCreator.CreateProductsWithInstancesMatchingDifferentRulesMessage";
        var arguments_ = new StringBuilder();
        // The list is logged through its own string conversion. What appears therefore depends on
        // how ConstantList formats itself, since its elements are not listed one by one here.
        arguments_.Append(
            $"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.Import.CommandHandlers.ProductWithInstancesMatchingDifferentRules> productsWithInstancesMatchingDifferentRules = {productsWithInstancesMatchingDifferentRules} ");
        arguments_.Append($"Eldeza.IfcMapping.IIfcMappingProfile mappingProfile = {mappingProfile} ");
        _logger.Debug("{MethodName} is called {Arguments}", method_, arguments_.ToString());
        var stopwatch_ = Stopwatch.StartNew();
        try
        {
            var result_ = __item0.CreateProductsWithInstancesMatchingDifferentRulesMessage(productsWithInstancesMatchingDifferentRules, mappingProfile);
            stopwatch_.Stop();
            // ElapsedMilliseconds is a whole number, so a call that takes 0.7 ms is logged as 0.
            _logger.Debug(
                "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", method_, result_, stopwatch_.ElapsedMilliseconds);
            return result_;
        }
        catch (Exception exception_)
        {
            _logger.Warning("{MethodName} throws {@Exception}", method_, exception_);
            throw;
        }
    }
    
    /// <summary>
    /// This uses the same wrapping as the method above, with a single argument. The list is
    /// formatted and logged before the try block, so an exception thrown while formatting it is not
    /// caught and logged as a warning here.
    /// </summary>
    public string CreateInstancesMatchingMultipleRulesMessage(
        ConstantList<InstancesMatchingMultipleRules> instancesMatchingMultipleRules)
    {
        var method_ = 
            "Eldeza.Import.CommandHandlers.InstanceClassTranslationRuleMessageCreator.CreateInstancesMatchingMultipleRulesMessage";
        var arguments_ = new StringBuilder();
        arguments_.Append(
            $"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.Import.CommandHandlers.InstancesMatchingMultipleRules> instancesMatchingMultipleRules = {instancesMatchingMultipleRules} ");
        _logger.Debug("{MethodName} is called {Arguments}", method_, arguments_.ToString());
        var stopwatch_ = Stopwatch.StartNew();
        try
        {
            var result_ = __item0.CreateInstancesMatchingMultipleRulesMessage(instancesMatchingMultipleRules);
            stopwatch_.Stop();
            _logger.Debug(
                "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", method_, result_, stopwatch_.ElapsedMilliseconds);
            return result_;
        }
        catch (Exception exception_)
        {
            // On failure only the warning is logged. The exception is rethrown with its original
            // stack trace, and no timing is recorded.
            _logger.Warning("{MethodName} throws {@Exception}", method_, exception_);
            throw;
        }
    }
}
