/*
 * Block and Unblock are separate calls, so callers pair them themselves, for example in
 * try/finally.
 */
namespace Eldeza.CadPlatform.Tasks;

public interface IConcurrentInputBlocker
{
	void Block();
	void Unblock();
}
