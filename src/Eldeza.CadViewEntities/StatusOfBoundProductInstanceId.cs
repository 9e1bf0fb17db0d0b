/*
 * Valid is zero, so a default value of this enum reads as Valid.
 */
namespace Eldeza.CadViewEntities;

public enum StatusOfBoundProductInstanceId
{
	Valid = 0,
	NoBoundInstance = 1,
	NoInfoAboutBoundInstance = 2
}
