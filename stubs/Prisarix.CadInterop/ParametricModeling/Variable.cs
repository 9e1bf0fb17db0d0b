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

        /// <summary>What the variable is for, as the part's author wrote it.</summary>
        public string Description { get; set; }

        /// <summary>The value the expression gave when the part was last rebuilt.</summary>
        public double Value { get; set; }
    }
}
