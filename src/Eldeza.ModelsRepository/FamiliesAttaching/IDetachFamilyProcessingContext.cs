using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.FamiliesAttaching;

/// <summary>
/// <para>Provides access to the user decision maintaining storage while detaching a specified family from predefined families.</para>
/// </summary>
/// <typeparam name="TFamily">A predefined family facade.</typeparam>
public interface IDetachFamilyProcessingContext<TFamily> : IAttachableFamilyProcessingContext
	where TFamily : IPredefinedFamilyFacade, ISingleFamilyFacade;
