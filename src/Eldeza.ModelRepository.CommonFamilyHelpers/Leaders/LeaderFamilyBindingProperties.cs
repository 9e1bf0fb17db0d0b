/*
 * Identifies the product instance a leader is bound to and how its position is bound.
 */
using Eldeza.ModelsRepository.BasicData.Leaders.Enums;
using Eldeza.ModelsRepository.DataProvider;


namespace Eldeza.ModelRepository.CommonFamilyHelpers.Leaders;

public readonly record struct LeaderFamilyBindingProperties(
	ProductInstanceId BoundInstanceId,
	LeaderPositionBindingKind PositionBindingKind )
{
}
