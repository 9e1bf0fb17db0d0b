// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a variable of a 3D part.
using System;

namespace Prisarix.CadInterop.ParametricModeling
{
    /// <summary>
    /// A part's variable: its id, name and the expression that gives its value.
    /// </summary>
    public struct Variable
    {
        public Guid VariableId { get; set; }

        public string Name { get; set; }

        public string Expression { get; set; }
    }
}
