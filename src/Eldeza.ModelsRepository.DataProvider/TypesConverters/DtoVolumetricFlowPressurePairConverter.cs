/*
 * Fits flow/pressure pairs to the DtoConverter contract. Both directions delegate to
 * DtoVolumetricFlowPressurePair, which does the unit conversion, so this class only adds null
 * guards.
 */
using Eldeza.HVAC.ValueObjects;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.HVAC;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoVolumetricFlowPressurePairConverter : DtoConverter<VolumetricFlowPressurePair, DtoVolumetricFlowPressurePair>
    {
        public override DtoVolumetricFlowPressurePair ToDto(VolumetricFlowPressurePair objInstance)
        {
            Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));
            return new DtoVolumetricFlowPressurePair(objInstance);
        }

        /// <summary>
        /// A DTO made with the parameterless constructor and never filled is rebuilt from zero flow
        /// and zero pressure.
        /// </summary>
        public override VolumetricFlowPressurePair FromDto(DtoVolumetricFlowPressurePair dtoObject)
        {
            Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));
            return dtoObject.ToVolumetricFlowPressurePair();
        }
    }
}
