// Stand-in for Visual Studio's toolbox as its automation object shows it (EnvDTE.ToolBox, ToolBoxTabs, ToolBoxTab,
// ToolBoxItems, ToolBoxItem), reached through the stand-in DTE (DTE.cs). It keeps the tabs and items it is given:
// a new tab starts with the "Pointer" item that every Visual Studio toolbox tab holds; an item keeps the name, data
// (for a .NET component, the assembly path) and format it was added with. Collections enumerate a copy, so an item
// may be deleted while its tab is walked. Load and Save keep the tabs and items in a file between sessions: a line
// per tab (its name), then a line per item (a tab, then name, data and format separated by tabs). Members the
// installer does not call throw NotSupportedException.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using EnvDTE;

namespace VisualStudio
{
    public class DTEToolBox : ToolBox
    {
        private readonly DTEToolBoxTabs m_Tabs;

        public DTEToolBox()
        {
            m_Tabs = new DTEToolBoxTabs(this);
        }

        public ToolBoxTabs ToolBoxTabs => m_Tabs;

        public ToolBoxTab ActiveTab { get; internal set; }

        /// <summary>
        /// The toolbox kept in the file, or an empty one where there is no file.
        /// </summary>
        public static DTEToolBox Load(string file)
        {
            var toolBox = new DTEToolBox();
            if (!File.Exists(file))
            {
                return toolBox;
            }
            DTEToolBoxTab tab = null;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] fields = line.Split('\t');
                if (fields[0].Length != 0)
                {
                    tab = new DTEToolBoxTab(toolBox.m_Tabs, fields[0]);
                    toolBox.m_Tabs.m_Tabs.Add(tab);
                }
                else
                {
                    var format = (vsToolBoxItemFormat)Enum.Parse(typeof(vsToolBoxItemFormat), fields[3]);
                    tab.m_Items.m_Items.Add(new DTEToolBoxItem(tab.m_Items, fields[1], fields[2], format));
                }
            }
            return toolBox;
        }

        public void Save(string file)
        {
            var lines = new List<string>();
            foreach (DTEToolBoxTab tab in m_Tabs.m_Tabs)
            {
                lines.Add(tab.Name);
                foreach (DTEToolBoxItem item in tab.m_Items.m_Items)
                {
                    lines.Add("\t" + item.Name + "\t" + item.Data + "\t" + item.Format);
                }
            }
            File.WriteAllLines(file, lines);
        }

        public EnvDTE.DTE DTE => throw new NotSupportedException();
        public Window Parent => throw new NotSupportedException();
    }

    public class DTEToolBoxTabs : ToolBoxTabs
    {
        private readonly DTEToolBox m_ToolBox;
        internal readonly List<DTEToolBoxTab> m_Tabs = new List<DTEToolBoxTab>();

        public DTEToolBoxTabs(DTEToolBox toolBox)
        {
            m_ToolBox = toolBox;
        }

        public ToolBox Parent => m_ToolBox;
        public int Count => m_Tabs.Count;

        public ToolBoxTab Add(string Name)
        {
            var tab = new DTEToolBoxTab(this, Name);
            tab.ToolBoxItems.Add("Pointer", string.Empty, vsToolBoxItemFormat.vsToolBoxItemFormatText);
            m_Tabs.Add(tab);
            return tab;
        }

        /// <summary>
        /// Finds a tab by its name or by its 1-based position.
        /// </summary>
        public ToolBoxTab Item(object Index)
        {
            if (Index is int position && position >= 1 && position <= m_Tabs.Count)
            {
                return m_Tabs[position - 1];
            }
            DTEToolBoxTab tab = m_Tabs.Find(t => t.Name == Index as string);
            if (tab == null)
            {
                throw new ArgumentException("No toolbox tab " + Index + ".");
            }
            return tab;
        }

        public IEnumerator GetEnumerator() => m_Tabs.ToArray().GetEnumerator();

        public EnvDTE.DTE DTE => throw new NotSupportedException();
    }

    public class DTEToolBoxTab : ToolBoxTab
    {
        private readonly DTEToolBoxTabs m_Collection;
        internal readonly DTEToolBoxItems m_Items;

        public DTEToolBoxTab(DTEToolBoxTabs collection, string name)
        {
            m_Collection = collection;
            m_Items = new DTEToolBoxItems(this);
            Name = name;
        }

        public string Name { get; set; }
        public ToolBoxTabs Collection => m_Collection;
        public ToolBoxItems ToolBoxItems => m_Items;

        public void Activate()
        {
            ((DTEToolBox)m_Collection.Parent).ActiveTab = this;
        }

        public void Delete()
        {
            m_Collection.m_Tabs.Remove(this);
        }

        public EnvDTE.DTE DTE => throw new NotSupportedException();
        public bool ListView { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
    }

    public class DTEToolBoxItems : ToolBoxItems
    {
        private readonly DTEToolBoxTab m_Tab;
        internal readonly List<DTEToolBoxItem> m_Items = new List<DTEToolBoxItem>();

        public DTEToolBoxItems(DTEToolBoxTab tab)
        {
            m_Tab = tab;
        }

        public ToolBoxTab Parent => m_Tab;
        public int Count => m_Items.Count;
        public ToolBoxItem SelectedItem { get; internal set; }

        public ToolBoxItem Add(string Name, object Data, vsToolBoxItemFormat Format = vsToolBoxItemFormat.vsToolBoxItemFormatText)
        {
            var item = new DTEToolBoxItem(this, Name, Data, Format);
            m_Items.Add(item);
            return item;
        }

        /// <summary>
        /// Finds an item by its name or by its 1-based position.
        /// </summary>
        public ToolBoxItem Item(object Index)
        {
            if (Index is int position && position >= 1 && position <= m_Items.Count)
            {
                return m_Items[position - 1];
            }
            DTEToolBoxItem item = m_Items.Find(i => i.Name == Index as string);
            if (item == null)
            {
                throw new ArgumentException("No toolbox item " + Index + ".");
            }
            return item;
        }

        public IEnumerator GetEnumerator() => m_Items.ToArray().GetEnumerator();

        public EnvDTE.DTE DTE => throw new NotSupportedException();
    }

    public class DTEToolBoxItem : ToolBoxItem
    {
        private readonly DTEToolBoxItems m_Collection;

        public DTEToolBoxItem(DTEToolBoxItems collection, string name, object data, vsToolBoxItemFormat format)
        {
            m_Collection = collection;
            Name = name;
            Data = data;
            Format = format;
        }

        public string Name { get; set; }
        public object Data { get; private set; }
        public vsToolBoxItemFormat Format { get; private set; }
        public ToolBoxItems Collection => m_Collection;

        public void Select()
        {
            m_Collection.SelectedItem = this;
        }

        public void Delete()
        {
            m_Collection.m_Items.Remove(this);
            if (m_Collection.SelectedItem == this)
            {
                m_Collection.SelectedItem = null;
            }
        }

        public EnvDTE.DTE DTE => throw new NotSupportedException();
    }
}
