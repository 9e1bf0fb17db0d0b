/*
 * Names two colour variants, a Normal one and a Dark one.
 */
namespace Eldeza.Collaboration.Visualization
{
	public enum ColorKind
	{
		Normal,
		Dark
	}
}
