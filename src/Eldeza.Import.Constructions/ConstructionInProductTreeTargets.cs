using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Constructions;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.Constructions;

/// <summary>
/// Adapts a list of <see cref="ConstructionInProductTree"/> (such as the constructions tree of a construction product)
/// to the <see cref="IImportedConstructionTargets"/> interface, where relations will be found.
/// </summary>
internal readonly struct ConstructionInProductTreeTargets : IImportedConstructionTargets
{
	private readonly ConstantList<ConstructionInProductTree> _constructions;
	
	public ConstructionInProductTreeTargets(ConstantList<ConstructionInProductTree> constructions)
	{
		// A default-constructed list is rejected here, so every instance holds a usable list; a
		// valid but empty list is accepted and yields no targets.
		Guard.ThrowIf.Argument.IsStructNotInitialized(constructions.IsValid, nameof(constructions));
		
		_constructions = constructions;
	}
}
