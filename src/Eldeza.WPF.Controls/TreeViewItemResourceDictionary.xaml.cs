using System.Windows;

namespace Eldeza.WPF.Controls;

public partial class TreeViewItemResourceDictionary : ResourceDictionary
{ }
