/*
 * Wraps a rule uniqueness error provider with call logging. Each DoesTreeItemHaveError call is
 * logged at debug level with its item, timed, and logged again with its result. If it throws, it
 * is logged as a warning and rethrown. The constructor receives the provider as an object and
 * casts it to both provider interfaces. Only the tree-item interface carries the call.
 */
namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation.TreeItemValidators;

using System;
using System.Diagnostics;
using Eldeza.Interceptors;
using Eldeza.TemplateConfigurationTreeView.ErrorProviders;
using Prisarix.Common.Logging;
using System.Text;
using TreeItems;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForRuleIsNotUniqueErrorProvider
   : IJointElementSelectionRuleErrorProvider
   , ITemplateConfigurationTreeItemErrorProvider<JointElementSelectionRuleItem>
{
   private readonly IJointElementSelectionRuleErrorProvider _ruleErrorProvider;
   private readonly ITemplateConfigurationTreeItemErrorProvider<JointElementSelectionRuleItem> _treeItemErrorProvider;
   private readonly ILogger _logger;

   /// <summary>
   /// The casts to both interfaces fail fast with InvalidCastException if value implements only one
   /// of them.
   /// </summary>
   internal CallLoggerForRuleIsNotUniqueErrorProvider(object value, ILogger logger)
   {
      Guard.ThrowIf.Argument.IsNull(value, nameof(value));
      Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
      _logger = logger;
      _ruleErrorProvider = (IJointElementSelectionRuleErrorProvider)value;
      _treeItemErrorProvider = (ITemplateConfigurationTreeItemErrorProvider<JointElementSelectionRuleItem>)value;
   }

   public bool DoesTreeItemHaveError(JointElementSelectionRuleItem treeItem, out string error)
   {
      const string __loggerMessageTemplate1 = $"{nameof(Eldeza)}.{nameof(JointElementsSelectionProfile)}.{nameof(Visualization)}.{nameof(Implementation)}.{nameof(TreeItemValidators)}.{nameof(RuleIsNotUniqueErrorProvider)}.{nameof(DoesTreeItemHaveError)}";
      var __returnValue = default(global::System.Boolean);

      var __arguments1 = new StringBuilder();
      // The argument line is assembled from the full type path, the parameter name and the item's
      // string form. For example, it reads "…JointElementSelectionRuleItem treeItem = " followed
      // by the item's text.
      __arguments1.Append($"{nameof(Eldeza)}.{nameof(JointElementsSelectionProfile)}.{nameof(Visualization)}.{nameof(Implementation)}.{nameof(TreeItems)}.{nameof(JointElementSelectionRuleItem)} {nameof(treeItem)} = {treeItem} ");
      _logger.Debug("{MethodName} is called {Arguments}", __loggerMessageTemplate1, __arguments1.ToString());
      var __stopWatch = Stopwatch.StartNew();

      try
      {
         __returnValue = _treeItemErrorProvider.DoesTreeItemHaveError(treeItem, out error);
         __stopWatch.Stop();

         // The stopwatch is stopped before this entry is built. The elapsed time therefore
         // excludes the logging call itself.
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
