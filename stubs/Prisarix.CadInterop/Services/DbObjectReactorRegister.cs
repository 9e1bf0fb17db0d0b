// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's object reactor register.
using System;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Database;
using Prisarix.CadInterop.Reactors.ObjectReactors;

namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Attaches reactors to database objects; an attached reactor is told of the object's changes
    /// until it is removed.
    /// </summary>
    public sealed class DbObjectReactorRegister
    {
        public void AddReactor(ICadDbObjectReadOnly dbObject, ICadDbObjectReactor reactor)
        {
            ArgumentNullException.ThrowIfNull(reactor);
            AsDbObject(dbObject).AddReactor(reactor);
        }

        public void RemoveReactor(ICadDbObjectReadOnly dbObject, ICadDbObjectReactor reactor)
        {
            ArgumentNullException.ThrowIfNull(reactor);
            AsDbObject(dbObject).RemoveReactor(reactor);
        }

        private static CadDbObject AsDbObject(ICadDbObjectReadOnly dbObject)
        {
            ArgumentNullException.ThrowIfNull(dbObject);
            return dbObject as CadDbObject ?? throw new ArgumentException("The object is not a database object of the host.", nameof(dbObject));
        }
    }
}
