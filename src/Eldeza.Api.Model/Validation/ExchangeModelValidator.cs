using Eldeza.Api.Model.Output;
using Prisarix.Common.Guard;

namespace Eldeza.Api.Model.Validation
{
    /// <summary>
    /// Validates whole exchange model.
    /// </summary>
    public sealed class ExchangeModelValidator
    {
        /// <summary>
        /// Perform whole exchange model validation.
        /// </summary>
        /// <param name="model">Exchange model to validate.</param>
        /// <returns>Diagnostic log of the validation operation result. It is empty, if the validation was executed successfully.</returns>
        public OperationDiagnosticLog Validate(IReadOnlyExchangeModel model)
        {
            Guard.ThrowIf.Argument.IsNull(model, nameof(model));

            // One log collects findings from both validators; it stays empty only if neither of
            // them reports anything.
            var diagnosticLog = new OperationDiagnosticLog();

            ExchangeModelIdentityValidator.Validate(model, diagnosticLog);
            // Runs even when identity errors were already logged, so one log can hold both kinds
            // of findings.
            ExchangeLinearProductsValidator.Validate(model, diagnosticLog);

            return diagnosticLog;
        }
    }
}
