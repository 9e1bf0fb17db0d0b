/*
 * Declares internal contracts for running CadEnvironmentAction delegates in CAD context, plus a
 * variant of IConcurrentCadContextExecutor that can be stopped.
 */
namespace Eldeza.CadPlatform.Implementation
{
	internal interface IConcurrentCadContextExecutorImplementation
	{
		void Send(CadEnvironmentAction action);
		void Execute(CadEnvironmentAction action, System.Threading.CancellationToken cancellationToken);
	}
	internal interface IConcurrentStoppableCadContextExecutor : IConcurrentCadContextExecutor
	{
		void WaitForCurrentAndStopPendingActions();
	}
}
