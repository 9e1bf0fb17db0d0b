/*
 * Keeps an ordered list of name/group entries in an XML file and caches the last successful read
 * in memory. A root element holds Item elements for ungrouped names and Group elements, which
 * carry a Name attribute and contain Item elements. Writing produces the same shape by merging
 * runs of consecutive entries with the same group. One lock guards both the file and the cache.
 * Saving clears the cache, so the next load reads the file again.
 */
using System.Xml;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Guard;

namespace Eldeza.Sorter;

/// <summary>
/// Реализует хранение информации о порядке объектов в выпадающем меню в xml-файле.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentMenuGroupedOrderingStorage :
    IConcurrentMenuGroupedOrderingStorage
{
    /// <summary>
    /// Reading and writing share these names; changing one makes files written earlier unreadable.
    /// </summary>
    private const string RootElementName = "Items";
    private const string ItemElementName = "Item";
    private const string GroupElementName = "Group";
    private const string GroupNameAttribute = "Name";
    
    private readonly string _orderingFilePath;
    private readonly object _syncRoot = new();
    /// <summary>
    /// Null means nothing is cached. A load sets it and a save clears it.
    /// </summary>
    private List<MenuGroupedOrderingEntry>? _cachedEntries;
    
    public ConcurrentMenuGroupedOrderingStorage(string orderingFilePath)
    {
        ThrowIf.Argument.IsNull(orderingFilePath);
        _orderingFilePath = orderingFilePath;
    }
    
    public IReadOnlyList<MenuGroupedOrderingEntry> LoadEntries()
    {
        lock (_syncRoot)
        {
            if (_cachedEntries is not null)
            {
                // Until the next save, every call returns this same list instance.
                return _cachedEntries;
            }
            
            // If reading throws, for example on a missing file or bad markup, the cache stays null
            // and the next call tries again.
            _cachedEntries = this.ReadEntriesFromFile();
            return _cachedEntries;
        }
    }
    
    public void SaveEntries(IReadOnlyList<MenuGroupedOrderingEntry> entries)
    {
        ThrowIf.Argument.IsNull(entries);
        lock (_syncRoot)
        {
            // Creating the writer from a path overwrites any existing file.
            using (var writer = XmlWriter.Create(_orderingFilePath, new XmlWriterSettings{Indent = true}))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement(RootElementName);
                WriteEntries(writer, entries);
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
            // The cache is cleared only after writing finishes; if writing throws, the earlier
            // cache survives.
            _cachedEntries = null;
        }
    }
    
    public bool IsFileExists()
    {
        // A non-null cache shows that the file was read before, so this check skips the lock and
        // the disk check.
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
        var entries = new List<MenuGroupedOrderingEntry>();
            
        using (var reader = XmlReader.Create(_orderingFilePath))
        {
            var xmlDocument = new XmlDocument();
            xmlDocument.Load(reader);
            if (xmlDocument.DocumentElement is not { } rootElement)
            {
                return entries;
            }
                
            // The root element's own name is never checked.
            foreach (XmlNode node in rootElement.ChildNodes)
            {
                ParseXmlNode(node, entries);
            }

            return entries;
        }
    }
    
    private static void ParseXmlNode(
        XmlNode node,
        List<MenuGroupedOrderingEntry> entries)
    {
        // Comments, whitespace and other non-element nodes are skipped.
        if (node is not XmlElement element)
        {
            return;
        }
                
        if (element.Name == ItemElementName)
        {
            entries.Add(new MenuGroupedOrderingEntry(element.InnerText, Group: null));
            return;
        }
            
        // Any other top-level element name fails the invariant and aborts the whole read.
        ThrowIf.Invariant.Failed(element.Name == GroupElementName, "Incorrect file markup");
        var groupName = element.GetAttribute(GroupNameAttribute);
        foreach (XmlNode childNode in element.ChildNodes)
        {
            // Inside a group, non-Item children are skipped silently and nested groups are not
            // read.
            if (childNode is XmlElement { Name: ItemElementName } childElement)
            {
                entries.Add(new MenuGroupedOrderingEntry(childElement.InnerText, groupName));
            }
        }
    }
    
    private static void WriteEntries(XmlWriter writer, IReadOnlyList<MenuGroupedOrderingEntry> entries)
    {
        var index = 0;
        // Example: A(none), B(g), C(g), D(none), E(g) becomes Item A, Group g{B,C}, Item D, Group
        // g{E}. A non-adjacent entry of the same group opens a second Group element.
        while (index < entries.Count)
        {
            var entry = entries[index];
            if (entry.Group is null)
            {
                writer.WriteElementString(ItemElementName, entry.Name);
                index++;
                continue;
            }

            var groupName = entry.Group;
            writer.WriteStartElement(GroupElementName);
            writer.WriteAttributeString(GroupNameAttribute, groupName);
            // The first pass always matches the current entry, so each group step consumes at
            // least one entry and the outer loop keeps moving forward.
            while (index < entries.Count && entries[index].Group == groupName)
            {
                writer.WriteElementString(ItemElementName, entries[index].Name);
                index++;
            }
            writer.WriteEndElement();
        }
    }
}
