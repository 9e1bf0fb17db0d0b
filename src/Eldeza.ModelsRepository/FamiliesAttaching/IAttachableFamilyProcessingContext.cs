using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.FamiliesAttaching;

namespace Eldeza.ModelsRepository.FamiliesAttaching;

/// <summary>
/// <para>Represents an entity that maintains user changes according to the attaching rules of family facades.</para>
/// <para>The changes storage allows to save user profile decisions in the middle of the attaching and detaching processes.</para>
/// </summary>
public interface IAttachableFamilyProcessingContext
{
	/// <returns>
	/// <para><see langword="true"/> if the user decision has been already applied; <see langword="false"/> otherwise.</para>
	/// </returns>
	public bool ChangesAlreadyApplied { get; }
	
	/// <summary>
	/// <para>Tries to apply a current user decision to a connected models repository.</para>
	/// </summary>
	/// <param name="repositoryWriteAccess">Instance to interact with a connected models repository.</param>
	public void ApplyChanges(RepositoryWriteAccess repositoryWriteAccess);
}

/// <summary>
/// <para>Provides access to the user decision maintaining storage while attaching a specified family into predefined families.</para>
/// </summary>
/// <typeparam name="TFamily">A predefined family facade.</typeparam>
public interface IAttachFamilyProcessingContext<TFamily> : IAttachableFamilyProcessingContext
	where TFamily : IPredefinedFamilyFacade, ISingleFamilyFacade
{
	/// <summary>
	/// <para>Encapsulates the attaching rules to user modifiable predefined family collection.</para>
	/// </summary>
	public IAttachable<TFamily> Attachable { get; }
}
