using Prisarix.Kit.Reflection;
using Prisarix.WS.DbObjects;

namespace Prisarix.PipingDB.WS
{
    /// <summary>
    /// Holds the property filters. Each nested class is an IFilterPropertyProvider whose Visible
    /// decides whether a property is offered.
    /// </summary>
    public class PropertyVisible
    {
        /// <summary>
        /// Является спринклером типа <see cref="FireSprinklerType.Sprinkler"/>
        /// </summary>
        public sealed class IsSprinklerType : IFilterPropertyProvider
        {

            /// <summary>
            /// Спринклер
            /// </summary>
            private readonly DbFireSprinkler _sprinkler;

            /// <summary>
            /// Спринклер
            /// </summary>
            public IsSprinklerType(DbFireSprinkler sprinkler)
            {
                // A null sprinkler is rejected at construction rather than later, when Visible is
                // read.
                Guard.ThrowIf.Argument.IsNull(sprinkler);

                // Only the reference is kept, so Visible reads the current SprinklerType each time
                // and follows later changes.
                _sprinkler = sprinkler;
            }

            /// <summary>
            /// Является спринклером типа <see cref="FireSprinklerType.Sprinkler"/>
            /// </summary>
            public bool Visible => _sprinkler.SprinklerType == FireSprinklerType.Sprinkler;
        }
    }
}
