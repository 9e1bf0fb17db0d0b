// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the handle of an open drawing database.
using System;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// An open drawing database, known by its id.
    /// </summary>
    public sealed class CadDatabaseCookie
    {
        public CadDatabaseCookie(CadDatabaseId id)
        {
            Id = id ?? throw new ArgumentNullException(nameof(id));
        }

        public CadDatabaseId Id { get; }

        public void LoadLineTypeFile(string lineTypeName, string fileName) => Database.CadDatabase.Of(Id).Get<Database.DbLineTypeTable>(Database.CadDatabase.Of(Id).LineTypeTableId).Load(lineTypeName, fileName);

        public ObjectId GetCurrentTextStyleId() => Database.CadDatabase.Of(Id).CurrentTextStyleId;

        /// <summary>
        /// Saves the database as the drawing file of the path (see <see cref="Services.DocManagerDrawingFiles"/>).
        /// </summary>
        public void SaveAs(string path) => Services.DocManagerDrawingFiles.Save(Id, path);

        public override string ToString() => Id.ToString();

        /// <summary>
        /// The same database, to read.
        /// </summary>
        public static implicit operator CadDatabaseReadonlyCookie(CadDatabaseCookie database) => new(database.Id);

        /// <summary>
        /// Sets the visual style the drawing's views are shown in.
        /// </summary>
        public void SetVisualStyle(DatabaseVisualStyle visualStyle) => Database.CadDatabase.Of(Id).VisualStyle = visualStyle;

        /// <summary>
        /// Turns the database's undo recording off until the cookie is disposed.
        /// </summary>
        public UndoRecordingCookie DisableUndoRecording() => new(Database.CadDatabase.Of(Id));

        /// <summary>
        /// The drawing's line type scale.
        /// </summary>
        public double GetLtScale() => Database.CadDatabase.Of(Id).LtScale;

        /// <summary>
        /// Sets the drawing's line type scale.
        /// </summary>
        public void SetLtScale(double ltScale) => Database.CadDatabase.Of(Id).LtScale = ltScale;

        /// <summary>The same database for reading.</summary>
        public CadDatabaseReadonlyCookie ForReadonly() => new(Id);
    }
}
