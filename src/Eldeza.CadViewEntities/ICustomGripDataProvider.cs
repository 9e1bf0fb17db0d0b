/*
 * Supplies the ICustomGripData for one grip through GetGripData.
 */
namespace Eldeza.CadViewEntities;

public interface ICustomGripDataProvider
{
	ICustomGripData GetGripData();
}
