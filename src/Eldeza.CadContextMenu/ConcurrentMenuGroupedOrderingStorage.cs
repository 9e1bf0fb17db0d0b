/*
 * Reads and writes the ordering file as XML. A root Items element holds Item elements for
 * ungrouped names and Group elements, each with a Name attribute, that wrap the items of one
 * group. Loaded entries are cached under a lock until the next save, which writes the file and
 * clears the cache so the following load reads it again. Entries are written in list order, and
 * consecutive entries with the same group share one Group element.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadContextMenu;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
sealed internal class ConcurrentMenuGroupedOrderingStorage : IConcurrentMenuGroupedOrderingStorage
{
    private readonly string _orderingFilePath;
    /// <summary>
    /// Null means the file has not been read yet or a save has cleared the cache.
    /// </summary>
    private List<MenuGroupedOrderingEntry>? _cachedEntries;
    private const string RootElementName = "Items";
    private const string ItemElementName = "Item";
    private const string GroupElementName = "Group";
    private const string GroupNameAttribute = "Name";
    private readonly object _syncRoot = new object();

    public ConcurrentMenuGroupedOrderingStorage(string orderingFilePath)
    {
        Guard.ThrowIf.Argument.IsNull(orderingFilePath);
        _orderingFilePath = orderingFilePath;
    }

    public IReadOnlyList<MenuGroupedOrderingEntry> LoadEntries()
    {
        lock (_syncRoot)
        {
            if (_cachedEntries is not null)
            {
                // Callers receive the same cached list instance.
                return _cachedEntries;
            }

            _cachedEntries = ReadEntriesFromFile();
            return _cachedEntries;
        }
    }

    public void SaveEntries(IReadOnlyList<MenuGroupedOrderingEntry> entries)
    {
        Guard.ThrowIf.Argument.IsNull(entries);
        lock (_syncRoot)
        {
            var settings = new XmlWriterSettings { Indent = true };
            // XmlWriter.Create with a path creates the file or overwrites an existing one.
            using (var writer = XmlWriter.Create(_orderingFilePath, settings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement(RootElementName);
                WriteEntries(writer, entries);
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
            // The cache is cleared only after a successful write; if writing throws, the old cache
            // remains.
            _cachedEntries = null;
        }
    }

    public bool IsFileExists()
    {
        // A loaded cache means the file was read before, so it counts as existing without checking
        // the disk.
        if (_cachedEntries is not null)
        {
            return true;
        }
        lock (_syncRoot)
        {
            return _cachedEntries is not null || File.Exists(_orderingFilePath);
        }
    }

    private List<MenuGroupedOrderingEntry> ReadEntriesFromFile()
    {
        var result = new List<MenuGroupedOrderingEntry>();
        using var reader = XmlReader.Create(_orderingFilePath);
        var xmlDocument = new XmlDocument();
        xmlDocument.Load(reader);
        var rootElement = xmlDocument.DocumentElement;
        // A document without a root element yields no entries.
        if (rootElement is null)
        {
            return result;
        }
        foreach (var item in rootElement.ChildNodes)
        {
            ParseXmlNode((XmlNode)item, result);
        }
        return result;
    }

    static private void ParseXmlNode(XmlNode node, List<MenuGroupedOrderingEntry> entries)
    {
        // Nodes that are not elements, such as comments or text, are skipped.
        if (node is not XmlElement element)
        {
            return;
        }
        if (element.Name == ItemElementName)
        {
            entries.Add(new MenuGroupedOrderingEntry(element.InnerText, null));
            return;
        }
        // Any other element name throws, so the whole load fails.
        Guard.ThrowIf.Invariant.Failed(element.Name == GroupElementName, "Incorrect file markup");
        var groupName = element.GetAttribute(GroupNameAttribute);
        foreach (var child in element.ChildNodes)
        {
            // Inside a group, only Item children are read; any other child is ignored.
            if (child is XmlElement { Name: ItemElementName } childElement)
            {
                entries.Add(new MenuGroupedOrderingEntry(childElement.InnerText, groupName));
            }
        }
    }

    static private void WriteEntries(XmlWriter writer, IReadOnlyList<MenuGroupedOrderingEntry> entries)
    {
        var i = 0;
        while (i < entries.Count)
        {
            var entry = entries[i];
            if (entry.Group == null)
            {
                writer.WriteElementString(ItemElementName, entry.Name);
                i++;
                continue;
            }
            var currentGroup = entry.Group;
            writer.WriteStartElement(GroupElementName);
            writer.WriteAttributeString(GroupNameAttribute, currentGroup);
            // Example: groups g1, g1, none, g1 are written as Group g1 with two items, then a bare
            // Item, then a second Group g1 with one item.
            while (i < entries.Count && entries[i].Group == currentGroup)
            {
                writer.WriteElementString(ItemElementName, entries[i].Name);
                i++;
            }
            writer.WriteEndElement();
        }
    }
}
