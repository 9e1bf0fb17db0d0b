/*
 * Lets the user pick one top-level entity in a CAD document and accepts it only when its view
 * representation contains an axis drawable, returning that entity's product instance id. The
 * prompt text comes from the Strings.SelectTrace resource and the object service from the current
 * command environment.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadCommands;
using Eldeza.CadManualTraceRouting.Commands.Resources;
using Eldeza.CadPlatform;
using Eldeza.CadViewDocuments;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadManualTraceRouting.Commands
{
    internal sealed class ConcurrentTraceSelector : IConcurrentTraceSelector
    {
        private readonly CadCommandEnvironmentProvider _commandEnvironmentProvider;
        private readonly CadDocumentCookie _document;

        public ConcurrentTraceSelector(CadCommandEnvironmentProvider commandEnvironmentProvider, CadDocumentCookie document)
        {
            Guard.ThrowIf.Argument.IsNull(commandEnvironmentProvider, nameof(commandEnvironmentProvider));
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));

            _commandEnvironmentProvider = commandEnvironmentProvider;
            _document = document;
        }

        public bool TrySelectTraceFromDocument(out ProductInstanceId traceId)
        {
            // Set to default first so every false return leaves a defined out value.
            traceId = default;

            var cadEnvironment = _commandEnvironmentProvider.CadEnvironment;
            if (!_document.TrySelectTopLevelEntityWithRepresentation(cadEnvironment.OpenCadObjectService,
                Strings.SelectTrace, out ProductInstanceViewRepresentation? instanceRepresentation))
            {
                return false;
            }

            // A selection without an IAxis drawable family is rejected, so picking something other
            // than a trace yields false with traceId still default.
            if (!instanceRepresentation.ContainsDrawableFamily<IAxis>())
                return false;

            traceId = instanceRepresentation.Id.GetProductInstanceId();
            return true;
        }
    }
}
