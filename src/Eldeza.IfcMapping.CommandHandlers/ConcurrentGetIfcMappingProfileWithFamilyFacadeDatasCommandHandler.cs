/*
 * Answers a query for an IFC mapping profile by reading under one repository read connection. It
 * looks up the product for the requested profile id and, if found, collects the profile's mapping
 * data and all family facades, hidden ones included, from that same connection. A missing product
 * yields a failed output carrying a message rather than an exception.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Reactors;
using Eldeza.IfcMapping.Commands;
using Eldeza.IfcMapping.DataBuilding;
using Eldeza.IfcMapping.Commands.Resources;
using Eldeza.ModelsRepository;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;

namespace Eldeza.IfcMapping.CommandHandlers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentGetIfcMappingProfileWithFamilyFacadeDatasCommandHandler :
    IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<IfcMappingProfileWithFamilyFacadeDatas>,
        GetIfcMappingProfileWithFamilyFacadeDatasCommand>
{
    private readonly IConcurrentRepository _repository;
    private readonly IConcurrentIfcMappingProfileByProductProvider _profileDataProvider;
    private readonly IConcurrentActualFamilyFacadesDataProvider _facadesDataProvider;

    public ConcurrentGetIfcMappingProfileWithFamilyFacadeDatasCommandHandler(IConcurrentRepository repository,
        IConcurrentIfcMappingProfileByProductProvider profileDataProvider,
        IConcurrentActualFamilyFacadesDataProvider facadesDataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(facadesDataProvider);
        Guard.ThrowIf.Argument.IsNull(profileDataProvider);
        Guard.ThrowIf.Argument.IsNull(repository);
        _repository = repository;
        _profileDataProvider = profileDataProvider;
        _facadesDataProvider = facadesDataProvider;
    }

    public bool TryHandle(GetIfcMappingProfileWithFamilyFacadeDatasCommand input,
        [MaybeNullWhen(false)] out IFallibleCommandOutput<IfcMappingProfileWithFamilyFacadeDatas> output)
    {
        Guard.ThrowIf.Argument.IsNull(input);
        // The connection is disposed when the method returns, so the product lookup and both
        // provider calls read through the same open connection.
        using var access = _repository.ReadConnection();
        if (!access.TryGetProduct(input.IfcMappingProfileId, out var product))
        {
            output =
                FallibleCommandOutput.Fail<IfcMappingProfileWithFamilyFacadeDatas>(
                    Strings.CannotAccessIfcMappingProfile);
            // Returns true even on failure: the failure travels inside the output, and true only
            // says this handler processed the command.
            return true;
        }
        var profileData = _profileDataProvider.GetIfcMappingData(product);
        // Facades are gathered from the repository connection, not from the found product, and
        // hidden facades are included.
        var facades = _facadesDataProvider.GatherFacadesIncludingHidden(access);

        output = FallibleCommandOutput.Success(new IfcMappingProfileWithFamilyFacadeDatas(profileData, facades));
        return true;
    }
}
