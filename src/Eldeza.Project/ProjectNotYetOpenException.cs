/*
 * Exception raised by CloseAsync when no project is open; it offers only a parameterless
 * constructor.
 */
namespace Eldeza.Project
{
    [Serializable]
    public sealed class ProjectNotYetOpenException : Exception
    {
        public ProjectNotYetOpenException()
        {
        }
    }
}
