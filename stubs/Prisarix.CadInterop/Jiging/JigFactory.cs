// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's jig factory.
using System;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Services;

namespace Prisarix.CadInterop.Jiging
{
    /// <summary>
    /// Creates jigs that drag a new entity under the cursor; a jig's drags take the user's answers
    /// from the host's input manager, as its prompts do.
    /// </summary>
    public sealed class JigFactory
    {
        private readonly InputManager _inputManager;

        public JigFactory(InputManager inputManager)
        {
            _inputManager = inputManager ?? throw new ArgumentNullException(nameof(inputManager));
        }

        /// <summary>
        /// A jig dragging a new entity of type T, made as the host makes custom entities.
        /// </summary>
        public IJig<T> Create<T>() where T : CadDbEntityBase => new HostJig<T>(_inputManager);
    }
}
