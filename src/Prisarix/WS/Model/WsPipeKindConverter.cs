using System.Collections.Generic;

using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.WS.Model
{

    ///<summary>Конвертер для создания конвертирования типов трубопроводов из переферийных графических файлов в новые объекты</summary>
    [ItemSerializable]
    public class WsPipeKindConverter : ItemComposite
    {


        /// <summary>
        /// Типы трубопроводов по умолчанию на участке. 
        /// Свойства: string PipeSort - тип трубопровода заданного в ini-файле, 
        /// WSPipeKind PipeKind - ссылка на объект  
        /// </summary>
        [ItemPropertySerializable]
        public List<WSPipeKindDefault> DefaultsPipeKinds { get; set; }



        /// <summary>
        /// Типы канализационных труб
        /// </summary>
        [ItemPropertySerializable]
        public List<SewerPipeKindDefault> DefaultsSewerPipeKinds { get; set; }


        /// <summary>
        /// Both dictionaries stay null until FillDefaultPipeKindDics runs, and SetWsPipeKind and
        /// SetSwPipeKind need them filled first.
        /// </summary>
        public Dictionary<string, SewerPipeKindDefault> SwDictionary;

        public Dictionary<string, WSPipeKindDefault> WsDictionary;

        public WsPipeKindConverter()
        {
            DefaultsPipeKinds = new List<WSPipeKindDefault>();
            DefaultsSewerPipeKinds = new List<SewerPipeKindDefault>();
        }

        /// <summary>
        /// Заполнить DefaultsPipeKindsDictionary для быстрого доступа к типам трубы по умолчанию
        /// </summary>
        public void FillDefaultPipeKindDics()
        {
            // Each call rebuilds both maps from the lists, so earlier entries are dropped.
            SwDictionary = new Dictionary<string, SewerPipeKindDefault>();
            WsDictionary = new Dictionary<string, WSPipeKindDefault>();
            foreach (WSPipeKindDefault kind in DefaultsPipeKinds)
            {
                // Add throws on a duplicate or null PipeSort, so every default needs a distinct,
                // non-null sort.
                WsDictionary.Add(kind.PipeSort, kind);
            }
            foreach (SewerPipeKindDefault kind in DefaultsSewerPipeKinds)
            {
                SwDictionary.Add(kind.PipeSort, kind);
            }
        }

        public void SetWsPipeKind(WSPipeKind newItem)
        {
            // Every default whose PipeKindName exactly equals the new item's Name is relinked, so
            // several sorts can share one kind.
            foreach (var kindName in WsDictionary)
                if (kindName.Value.PipeKindName == newItem.Name)
                    kindName.Value.PipeKind = newItem;
        }

        public void SetSwPipeKind(SewerPipeKind newItem)
        {
            foreach (var kindName in SwDictionary)
                if (kindName.Value.PipeKindName == newItem.Name)
                    kindName.Value.PipeKind = newItem;
        }
    }
}
