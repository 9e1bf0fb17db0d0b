/*
 * Bundles the properties setter provider and pending-changes storage that one family attach
 * operation shares.
 */
namespace Eldeza.ModelsRepository.Implementation.FamiliesAttaching;

internal readonly record struct AttachingContext(
	ITransientFamilyFacadePropertiesSetterProvider PropertiesSetterProvider,
	ITransientFamilyPendingChangesStorage FamilyPendingChangesStorage
);
