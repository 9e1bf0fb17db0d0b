/*
 * Generates a family facade creator from a family's facade information provider.
 */
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

internal interface IConcurrentFamilyFacadeImplementationGenerator
{
    IFamilyFacadeCreator<IFamilyFacadeBase> GenerateFamilyFacadeCreator( IFamilyFacadeInformationProvider familyDescription );
}
