/*
 * Links a pipe sort string to a water-supply pipe kind. PipeSort is the main field and the display
 * text. PipeKindName is serialized, while the PipeKind reference carries no serialization
 * attribute. WsPipeKindConverter.SetWsPipeKind matches PipeKindName against WSPipeKind.Name to
 * fill PipeKind.
 */
using Prisarix.Data;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

using static Prisarix.PipingDB.Localization.PipingDBLocalizationDictionary;

namespace Prisarix.WS.Model
{
    /// <summary>
    ///"PipeTypeDefault" - тип трубы по умолчанию в DLL-библиотеке, ссылка на основные типе трубы
    /// </summary>
    [ItemSerializable]
    public class WSPipeKindDefault : Item, IDbIdProvider
    {
        [DataFieldPrimitive(Text = ТипТрубы, Main = true)]
        [Property(Text = ТипТрубы, ReadOnly = false)]
        [ItemPropertySerializable]
        public string PipeSort { get; set; }


        [DataFieldParent(Text = ВидТрубы)]
        [Property(Text = ВидТрубы, ReadOnly = false)]
        public virtual WSPipeKind PipeKind { get; set; }

        /// <summary>
        /// Must equal the Name of the intended WSPipeKind exactly, because the converter compares
        /// the strings with ==.
        /// </summary>
        [ItemPropertySerializable]
        public string PipeKindName { get; set; }


        public override string ToString() => PipeSort;

        public int DbId { get; set; }
    }
}
