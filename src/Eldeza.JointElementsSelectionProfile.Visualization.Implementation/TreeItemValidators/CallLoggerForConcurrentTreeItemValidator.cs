/*
 * Logs calls to a concurrent tree-item validator and forwards them to the validator it wraps.
 * Entry is logged at debug level with the rule item text, and return at debug level with the
 * result and elapsed milliseconds. A thrown exception is logged as a warning and rethrown. Unlike
 * the error provider wrappers, this class takes the validator already typed as
 * IConcurrentTreeItemValidator, so no cast is involved.
 */
namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation.TreeItemValidators;

using System;
using System.Diagnostics;
using TreeItems;
using Eldeza.Interceptors;
using System.Text;
using Prisarix.Common.Logging;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentTreeItemValidator : IConcurrentTreeItemValidator
{
   private readonly IConcurrentTreeItemValidator _validator;
   private readonly ILogger _logger;

   /// <summary>
   /// Both arguments are null-guarded before either is stored. A wrapper therefore cannot exist
   /// without a validator to forward to or a logger to write to.
   /// </summary>
   internal CallLoggerForConcurrentTreeItemValidator(IConcurrentTreeItemValidator value, ILogger logger)
   {
      Guard.ThrowIf.Argument.IsNull(value, nameof(value));
      Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
      _logger = logger;
      _validator = value;
   }

   public bool DoesSelectionRuleHaveErrors(JointElementSelectionRuleItem ruleItem, out string error)
   {
      const string __loggerMessageTemplate1 = $"{nameof(Eldeza)}.{nameof(JointElementsSelectionProfile)}.{nameof(Visualization)}.{nameof(Implementation)}.{nameof(TreeItemValidators)}.{nameof(ConcurrentTreeItemValidator)}.{nameof(DoesSelectionRuleHaveErrors)}";
      var __returnValue = default(global::System.Boolean);

      var __arguments1 = new StringBuilder();
      __arguments1.Append($"{nameof(Eldeza)}.{nameof(JointElementsSelectionProfile)}.{nameof(Visualization)}.{nameof(Implementation)}.{nameof(TreeItems)}.{nameof(JointElementSelectionRuleItem)} {nameof(ruleItem)} = {ruleItem} ");
      _logger.Debug("{MethodName} is called {Arguments}", __loggerMessageTemplate1, __arguments1.ToString());
      var __stopWatch = Stopwatch.StartNew();

      try
      {
         __returnValue = _validator.DoesSelectionRuleHaveErrors(ruleItem, out error);
         __stopWatch.Stop();

         // Only the boolean is logged, not the out error text. The message a user sees therefore
         // does not appear in these entries.
         _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __loggerMessageTemplate1, __returnValue, __stopWatch.ElapsedMilliseconds);
         return __returnValue;
      }
      catch(Exception __ex)
      {
         _logger.Warning("{MethodName} throws {@Exception}", __loggerMessageTemplate1, __ex);
         throw;
      }
   }
}
