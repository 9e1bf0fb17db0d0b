/*
 * Keeps one IActualFamilyFacadesData reference that SetData replaces and ResetData clears, and
 * that GetActualFamilyFacadesData hands to readers. When nothing is stored, readers get a wrapper
 * around an empty dictionary instead of null, so callers never need a null check. The field is a
 * plain reference with no lock, and each read sees whichever value was assigned last.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.FamiliesExplorer.Interfaces;
using Prisarix.Guard;

namespace Eldeza.FamiliesExplorer
{
    /// <summary>
    /// The instance is tied to the lifetime scope tagged with IApplicationLifetimeTag. The class
    /// implements both the holder and the provider interfaces, so one object serves both writer and
    /// reader.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentActualFamilyFacadesDataHolder
                    : IConcurrentActualFamilyFacadesDataProvider, IConcurrentActualFamilyFacadesDataHolder
    {
        private IActualFamilyFacadesData? _actualFamilyFacadesData;

        public void SetData(IActualFamilyFacadesData facadesData)
        {
            ThrowIf.Argument.IsNull(facadesData);

            _actualFamilyFacadesData = facadesData;
        }

        public void ResetData()
        {
            // After a reset, readers get the empty fallback again.
            _actualFamilyFacadesData = default ;
        }

        public IActualFamilyFacadesData GetActualFamilyFacadesData()
        {
            // With no stored data, each call builds a new empty wrapper. Its Values is empty and
            // every TryGet lookup returns false.
            return _actualFamilyFacadesData ?? new ActualFamilyFacadesData(Prisarix.Collections.WriteProtected
                                                                                   .Constant.Dictionary.
                                                                               ConstantDictionary
                                                                                            <Eldeza.ModelsRepository.
                                                                                                    DataProvider.
                                                                                                    FamilyFacadeId,
                                                                                                Eldeza.ModelsRepository
                                                                                                    .BasicData
                                                                                                    .IFamilyFacadeData>.
                                                                                            Empty);
        }
    }
}
