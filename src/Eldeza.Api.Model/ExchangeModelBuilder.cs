/*
 * Collects products and graphics into an ExchangeModel and turns it, once, into an
 * OperationResult. Build applies family exclusions, runs ExchangeModelValidator and fails when the
 * diagnostic log holds any Error entry. A validation failure travels as an exception with a fixed
 * message, which the catch recognises so it is not reported twice. Any other exception is logged
 * as an unexpected build error and handed to the result.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Eldeza.Api.Model.Graphic;
using Eldeza.Api.Model.Identifiers;
using Eldeza.Api.Model.Output;
using Eldeza.Api.Model.Resources;
using Eldeza.CommonValueObjects;
using Eldeza.Api.Model.Validation;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Model
{
    internal sealed class ExchangeModelBuilder : IExchangeModelBuilder
    {
        private readonly ExchangeModel _exchangeModel;
        /// <summary>
        /// Set at the start of the first Build call, before any work, so a second call throws even
        /// if the first one failed.
        /// </summary>
        private bool _isBuilt;
        
        private readonly OperationDiagnosticLog _operationDiagnosticLog = new();
        

        /// <summary>
        /// Marker message: an InvalidOperationException carrying it means the errors are already in
        /// the log.
        /// </summary>
        private const string GenericValidationErrorMessage = "ExchangeModel build failed.";

        internal ExchangeModelBuilder(Guid projectId)
        {
            _exchangeModel = new ExchangeModel(projectId);
            // The graphics builder's MeshContainer is given this same model instance.
            GraphicsBuilder = new ExchangeModelGraphicBuilder(new MeshContainer(_exchangeModel));
        }

        /// <inheritdoc />
        public IExchangeSystem NewSystem(string name, Color color)
        {
            Guard.ThrowIf.Argument.IsNull(color, nameof(color));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            return _exchangeModel.NewSystem(name, color);
        }

        /// <inheritdoc />
        public INewExchangeProduct NewProduct() => _exchangeModel.NewProduct();
        
        /// <inheritdoc />
        public IExistingExchangeProduct GetOrAddExistingProduct(EldezaModelId productId)
        {
            Guard.ThrowIf.Argument.IsNull(productId, nameof(productId));
            return _exchangeModel.GetOrAddExistingProduct(productId);
        }

        /// <inheritdoc />
        public IExchangeLinearProduct NewLinearProduct(Length length, LinearProfile profile)
        {
            Guard.ThrowIf.Argument.IsNull(length, nameof(length));
            Guard.ThrowIf.Argument.IsNull(profile, nameof(profile));
            
            return _exchangeModel.NewLinearProduct(length, profile);
        }
        
        /// <inheritdoc />
        public IExchangeModelGraphicBuilder GraphicsBuilder { get; }

        /// <inheritdoc />
        public OperationResult<IReadOnlyExchangeModel> Build()
        {
            if (_isBuilt)
            {
                throw new InvalidOperationException($"{nameof(ExchangeModelBuilder)}.{nameof(Build)}() can only be called once.");
            }
            _isBuilt = true;

            IReadOnlyExchangeModel exchangeModel = null;
            
            Exception exception = null;
            try
            {
                // Exclusions run first so the validator sees the model after they are applied.
                _exchangeModel.ApplyFamilyExclusions();
                
                _operationDiagnosticLog.AddRange(new ExchangeModelValidator().Validate(_exchangeModel));

                ThrowIfValidationFailed();

                // Reached only when no Error entry exists; otherwise exchangeModel stays null in
                // the result.
                exchangeModel = _exchangeModel;
            }
            catch(Exception e)
            {
                // Decided by message text: the marker's own exception is dropped, since its cause
                // is already logged.
                if (e.Message != GenericValidationErrorMessage)
                {
                    _operationDiagnosticLog.Report(Resources.Diagnostics.UnexpectedBuildError, OutputLevel.Error);
                    exception = e;
                }
            }
            
            return _operationDiagnosticLog.ToOperationResult(exchangeModel, exception);
        }

        private void ThrowIfValidationFailed()
        {
            // Only Error-level entries fail the build; entries at other levels stay in the log as
            // diagnostics.
            if (_operationDiagnosticLog.Any(entry => entry.Level == OutputLevel.Error))
            {
                throw new InvalidOperationException(GenericValidationErrorMessage);
            }
        }
    }

    public static class ExchangeModelBuilderFactory
    {
        [Localizable(false)]
        public static IExchangeModelBuilder Create(Guid projectId)
        {
            // An empty project id is rejected before any builder exists.
            if (projectId == Guid.Empty)
            {
                throw new ArgumentException("Exchange model must be built for a project: project id is empty.", nameof(projectId));
            }

            return new ExchangeModelBuilder(projectId);
        }
    }
}
