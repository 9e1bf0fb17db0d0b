// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host service that opens database objects.
using System;
using System.Diagnostics.CodeAnalysis;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Database;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Opens database objects by id for reading or writing; each opening ends with the object's Close.
    /// </summary>
    public sealed class OpenCadObjectService
    {
        private readonly CadApplication _application;

        public OpenCadObjectService(CadApplication application)
        {
            _application = application ?? throw new ArgumentNullException(nameof(application));
        }

        /// <summary>
        /// Opens the object for read when it exists, is not erased and is a <typeparamref name="T"/>.
        /// </summary>
        public bool TryOpen<T>(ObjectId id, [NotNullWhen(true)] out T? dbObject) where T : class, ICadDbObject
        {
            return TryOpen(id, OpenMode.ForRead, false, out dbObject);
        }

        /// <summary>
        /// Opens the object when it exists, is not erased and is a <typeparamref name="T"/>.
        /// </summary>
        public bool TryOpen<T>(ObjectId id, OpenMode openMode, [NotNullWhen(true)] out T? dbObject) where T : class, ICadDbObject
        {
            return TryOpen(id, openMode, false, out dbObject);
        }

        /// <summary>
        /// Opens the object when it exists, is a <typeparamref name="T"/>, and is not erased or
        /// <paramref name="openErased"/> is set.
        /// </summary>
        public bool TryOpen<T>(ObjectId id, OpenMode openMode, bool openErased, [NotNullWhen(true)] out T? dbObject) where T : class, ICadDbObject
        {
            dbObject = null;
            if (id.DatabaseId is null || !CadDatabase.Of(id.DatabaseId).TryGet(id, out var found)
                || (found!.IsErased && !openErased) || found is not T result)
            {
                return false;
            }

            found.Open(_application, openMode);
            dbObject = result;
            return true;
        }
    }
}
