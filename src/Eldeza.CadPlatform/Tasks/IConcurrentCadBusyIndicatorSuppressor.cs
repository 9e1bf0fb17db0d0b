/*
 * Suppress returns an IDisposable, so callers can scope the suppression with a using block.
 */
namespace Eldeza.CadPlatform.Tasks;

public interface IConcurrentCadBusyIndicatorSuppressor
{
	IDisposable Suppress();
}
