using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Constructions;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.Constructions;

/// <summary>
/// Adapts a list of <see cref="ConstructionInTree"/> (such as a tree of constructions) to the
/// <see cref="IImportedConstructionTargets"/> interface, where relations will be found.
/// </summary>
internal readonly struct ConstructionInTreeTargets : IImportedConstructionTargets
{
	private readonly ConstantList<ConstructionInTree> _constructions;
	
	public ConstructionInTreeTargets(ConstantList<ConstructionInTree> constructions)
	{
		// A default-constructed list is rejected here; an empty list is accepted and simply yields
		// no candidate positions.
		Guard.ThrowIf.Argument.IsStructNotInitialized(constructions.IsValid, nameof(constructions));
		
		_constructions = constructions;
	}
}
