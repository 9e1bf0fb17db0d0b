/*
 * Base class for predefined family facades that copies the family's id when constructed and keeps
 * only that id, not the family object itself.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

public abstract class PredefinedFamilyFacade : IPredefinedFamilyFacade
{
    protected PredefinedFamilyFacade(IReadOnlyFamily family)
    {
        ThrowIf.Argument.IsNull(family, nameof(family));

        FamilyId = family.Id;
    }

    public FamilyId FamilyId { get; }
}
