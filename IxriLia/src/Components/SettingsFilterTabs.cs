/*
 * Keeps the in-memory list of filter tabs, saves it as XML in Tabs.cfg on each settings save, and
 * raises events when tabs are added, removed, renamed or selected. Initialize must run first:
 * until then every public method returns null, -1 or false, or does nothing. There are two kinds
 * of tab. Ordinary tabs own settings through their ID. Marker tabs, one per colour, are read-only
 * and group settings by marker. LoadConfig repairs the saved list against the settings that
 * actually exist. Event args carry shallow copies of the tab.
 */
using IxriLia.Components.Log;
using IxriLia.Dialogs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace IxriLia.Components
{
    #region Класс вкладок фильтра настроек

    internal static class SettingsFilterTabs
    {
        public static event EventHandler<TabChangedEventArgs> OnTabChanged;

        public static event EventHandler<SelectedTabChangedEventArgs> OnSelectedTabChanged;

        private static readonly string ConfigFile = Path.Combine(Program.ConfigPath, "Tabs.cfg");
        /// <summary>
        /// Replaced as a whole by LoadConfig; its order is what ReOrderTabs rearranges and what
        /// SaveConfig writes.
        /// </summary>
        private static List<TabGroup> Tabs = new List<TabGroup>();

        /// <summary>
        /// Column layout from Initialize, used as the fallback for tabs without their own columns
        /// and as the set of valid sort column names in LoadConfig.
        /// </summary>
        private static ColumnConfig[] DefaultColumnsState = null;

        private static bool Initialized = false;

        /// <summary>
        /// Order matters: DefaultColumnsState must be set before LoadConfig, which uses it to
        /// validate saved sort strings, and Initialized becomes true only once Tabs holds the
        /// loaded list.
        /// </summary>
        public static void Initialize(ColumnConfig[] ColumnsState)
        {
            DefaultColumnsState = ColumnsState;
            SettingsHelper.OnSaveSettings += SettingsHelper_OnSaveSettings;
            LoadConfig();
            Initialized = true;
        }

        private static void SettingsHelper_OnSaveSettings(object sender, EventArgs e)
        {
            SaveConfig();
        }

        /// <summary>
        /// Returns the lowest unused ID from 1 to Count-1, otherwise the highest ID + 1, and 0 only
        /// for an empty list. For IDs {0,1,3} it checks 1 and then 2, and returns 2. For {0,1,2} no
        /// gap is found, so it returns 3. ID 0 is never handed out once the list is non-empty.
        /// </summary>
        private static uint GetFreeID(List<TabGroup> list)
        {
            if (list.Count == 0)
            {
                return 0;
            }
            uint nextIndex = list.Max(a => a.ID) + 1;
            for (uint i = 1; i < list.Count; i++)
            {
                if (!list.Any(a => a.ID == i))
                {
                    nextIndex = i; break;
                }
            }

            return nextIndex;
        }

        public static TabGroup[] GetTabs()
        {
            if (!Initialized) return null;
            // Returns a copy of the list, so callers can't reorder Tabs, but the TabGroup objects
            // are shared.
            return Tabs.ToArray();
        }

        public static TabGroup GetTab(uint ID)
        {
            if (!Initialized) return null;
            // SingleOrDefault throws if two tabs share an ID; LoadConfig drops duplicate IDs and
            // new tabs get IDs from GetFreeID.
            return Tabs.SingleOrDefault(a => a.ID == ID);
        }

        public static TabGroup GetTab(MarkerColor Marker)
        {
            if (!Initialized) return null;
            return Tabs.SingleOrDefault(a => a.Marker == Marker);
        }

        /// <summary>
        /// A colour other than None may belong to only one tab, so a second tab with that marker is
        /// refused with -1. On success the new ID is returned as int.
        /// </summary>
        public static int AddTab(string Name, MarkerColor Marker = MarkerColor.None)
        {
            if (!Initialized) return -1;
            if (Marker != MarkerColor.None && Tabs.Any(a => a.Marker == Marker))
            {
                return -1;
            }

            var tab = new TabGroup(GetFreeID(Tabs), Name, Marker);
            Tabs.Add(tab);
            OnTabChanged?.Invoke(null, new TabChangedEventArgs(TabChangedType.TabAdded, tab));

            return (int)tab.ID;
        }

        /// <summary>
        /// Deletes every setting SettingsHelper lists for this ID before dropping the tab. If that
        /// empties the list, a default tab is added, which raises a TabAdded event right after
        /// TabDeleted.
        /// </summary>
        public static void RemoveTab(uint ID)
        {
            if (!Initialized) return;

            var tab = Tabs.SingleOrDefault(t => t.ID == ID);
            if (tab != null)
            {
                foreach (var setting in SettingsHelper.GetSettingsList(ID))
                {
                    SettingsHelper.DeleteItem(setting);
                }

                Tabs.Remove(tab);
                OnTabChanged?.Invoke(null, new TabChangedEventArgs(TabChangedType.TabDeleted, tab));

                if (Tabs.Count == 0)
                {
                    AddTab("Новая вкладка", MarkerColor.None);
                }
            }
        }

        /// <summary>
        /// Unlike removal by ID, this keeps the settings and only resets their marker to None.
        /// </summary>
        private static void RemoveTab(MarkerColor Marker)
        {
            if (!Initialized) return;

            var tab = GetTab(Marker);
            if (tab != null)
            {
                Tabs.Remove(tab);
                foreach (var setting in SettingsHelper.GetSettingsList(Marker))
                {
                    setting.Marker = MarkerColor.None;
                }

                OnTabChanged?.Invoke(null, new TabChangedEventArgs(TabChangedType.TabDeleted, tab));
            }
        }

        public static void RenameTab(uint ID, string Name)
        {
            if (!Initialized) return;

            var tab = Tabs.SingleOrDefault(t => t.ID == ID);

            if (tab != null && !tab.ReadOnly)
            {
                tab.Name = Name;
                OnTabChanged?.Invoke(null, new TabChangedEventArgs(TabChangedType.TabChanged, tab));
            }
        }

        /// <summary>
        /// Tabs whose IDs appear in the array come first, in the given order; unknown IDs are
        /// skipped, and unlisted tabs follow in their old relative order. Example: Tabs [0,1,2,3]
        /// with input [2,0] become [2,0,1,3]. No event is raised.
        /// </summary>
        public static void ReOrderTabs(int[] tabs)
        {
            if (!Initialized) return;

            List<TabGroup> list = new List<TabGroup>();
            foreach (var id in tabs)
            {
                var tab = Tabs.SingleOrDefault(a => a.ID == id);
                if (tab != null)
                {
                    list.Add(tab);
                }
            }

            list.AddRange(Tabs.Except(list));

            Tabs.Clear();
            Tabs.AddRange(list);
        }

        public static bool SetColumnsState(uint ID, ColumnConfig[] Columns)
        {
            if (!Initialized) return false;
            TabGroup Tab = GetTab(ID);
            if (Tab != null)
            {
                // The array reference is stored as is, not copied.
                Tab.Columns = Columns;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Every tab is deselected first, so exactly one tab is selected afterwards. An unknown ID
        /// changes nothing and returns false.
        /// </summary>
        public static bool SetSelectedTab(uint ID)
        {
            if (!Initialized) return false;
            TabGroup Tab = GetTab(ID);

            if (Tab != null)
            {
                foreach (TabGroup item in Tabs)
                {
                    if (item.Selected)
                        item.Selected = false;
                }

                Tab.Selected = true;

                OnSelectedTabChanged?.Invoke(null, new SelectedTabChangedEventArgs(Tab));

                return true;
            }
            return false;
        }

        /// <summary>
        /// If no tab is selected, the first tab is marked selected. With an empty list it adds tab
        /// ID 0 directly, without raising OnTabChanged.
        /// </summary>
        public static TabGroup GetSelectedTab()
        {
            if (!Initialized) return null;
            if (Tabs.Count > 0)
            {
                var Tab = Tabs.FirstOrDefault(a => a.Selected);
                if (Tab == null)
                {
                    Tab = Tabs[0];
                    Tab.Selected = true;
                }
                return Tab;
            }
            var NewTab = new TabGroup(0, "Новая вкладка") { Selected = true };
            Tabs.Add(NewTab);
            return NewTab;
        }

        public static ColumnConfig[] GetColumnsState(uint ID)
        {
            if (!Initialized) return null;
            ColumnConfig[] Conf = null;

            TabGroup Tab = GetTab(ID);

            // A tab with an empty Columns array falls back to DefaultColumnsState, and to an empty
            // array if that is null.
            if (Tab != null && Tab.Columns.Length > 0)
            {
                Conf = Tab.Columns;
            }
            else
            {
                Conf = DefaultColumnsState;
            }

            return Conf ?? new ColumnConfig[0];
        }

        /// <summary>
        /// Marker tabs keep a sort string such as "Name DESC"; an empty property name clears it,
        /// and any Order other than Descending, including None, gives ASC. Ordinary tabs instead
        /// give each setting a numeric Ordering: its index in Ordering, or Ordering.Length if it
        /// isn't listed. Example: Ordering [7,3] gives settings with id 3, 7 and 9 the values 1, 0
        /// and 2.
        /// </summary>
        public static void SaveSecOrdering(uint ID, string PropertyName, System.Windows.Forms.SortOrder Order, int[] Ordering)
        {
            if (!Initialized) return;
            TabGroup Tab = GetTab(ID);
            if (Tab != null)
            {
                if (Tab.Marker != MarkerColor.None)
                {
                    Tab.Sort = (PropertyName != string.Empty) ? string.Format("{0} {1}", PropertyName, Order == System.Windows.Forms.SortOrder.Descending ? "DESC" : "ASC") : string.Empty;
                    return;
                }

                foreach (Settings_item item in SettingsHelper.GetSettingsList(ID))
                {
                    int order = Array.IndexOf(Ordering, item.id);
                    item.Ordering = (order >= 0) ? order : Ordering.Length;
                }
            }
        }

        private static void LoadConfig()
        {
            List<TabGroup> items = null;

            if (File.Exists(ConfigFile))
            {
                // Any read or parse error is logged and handled like a missing file, falling back
                // to the default tab below.
                try
                {
                    using (var reader = File.OpenRead(ConfigFile))
                    {
                        var ser = new Custom.Xml.Serialization.CustomXmlSerializer(typeof(TabGroup[]));
                        object item = ser.Deserialize(reader);

                        // A result of any other type leaves items null, which also leads to the
                        // default tab.
                        if (item is TabGroup[])
                        {
                            items = (item as TabGroup[]).ToList();
                        }
                    }
                }
                catch (Exception e)
                {
                    LogHelper.ErrorException("Tabs xml file read error: " + e.Message, e);
                }
            }

            if (items == null)
            {
                items = new List<TabGroup>
                {
                    new TabGroup(0, "Новая вкладка", MarkerColor.None)
                    {
                        Selected = true
                    }
                };
            }

            // Keeps the first tab for each ID and drops later duplicates, so lookups by ID stay
            // single.
            items = items.GroupBy(t => t.ID).Select(g => g.First()).ToList();

            var itemsList = SettingsHelper.GetSettingsList();
            //добавляем вкладки для настроек, ссылающихся на отсутствующие ID
            uint[] list = itemsList.GroupBy(g => g.TabGroupID).Select(g => g.Key).ToArray().Except(items.Select(a => a.ID).ToArray()).ToArray();

            // Each TabGroupID used by a setting but missing from the tabs gets a plain tab with
            // exactly that ID, so those settings keep a tab.
            if (list.Length > 0)
            {
                foreach (var id in list)
                {
                    items.Add(new TabGroup(id, "Новая вкладка", MarkerColor.None));
                }
            }

            // A file holding an empty array would leave no tabs; this restores one default tab.
            if (items.Count == 0)
            {
                items.Add(new TabGroup(0, "Новая вкладка", MarkerColor.None));
            }
            //добавляем вкладки для отсутствующих цветов
            var markersList = itemsList.Where(a => a.Marker != MarkerColor.None).GroupBy(g => g.Marker).Select(g => g.Key).ToArray();
            var markersTabs = items.Where(a => a.Marker != MarkerColor.None).GroupBy(g => g.Marker).Select(g => g.Key).ToArray();

            // Marker tabs are matched to the colours settings actually use: a colour without a tab
            // gets a new unnamed tab, and the step below removes tabs for colours no setting uses.
            var markersDif = markersList.Except(markersTabs).ToArray();
            if (markersDif.Length > 0)
            {
                foreach (var item in markersDif)
                {
                    // GetFreeID runs on the growing list, so IDs added in this loop don't collide
                    // with each other.
                    items.Add(new TabGroup(GetFreeID(items), string.Empty, item));
                }
            }
            //если есть лишние Tab-раздела, удаляем
            var markersRemove = markersTabs.Except(markersList).ToArray();
            if (markersRemove.Length > 0)
            {
                foreach (var m_color in markersRemove)
                {
                    var Tab = items.SingleOrDefault(a => a.Marker == m_color);
                    if (Tab != null)
                    {
                        items.Remove(Tab);
                    }
                }
            }

            //делаем проверку наличия TABS с Selected=false или более одного Selected=true
            if (items.Count > 0)
            {
                // Zero or several selected tabs are reset so that only the first tab is selected.
                if (items.Count(a => a.Selected) != 1)
                {
                    items.ForEach(a => { a.Selected = false; });
                    items[0].Selected = true;
                }
            }
            //проверяем параметры сортировки по списку колонок
            if (DefaultColumnsState != null)
            {
                // Only marker tabs can have a non-empty Sort here. It must be exactly "Column ASC"
                // or "Column DESC", with Column among the default columns; anything else, e.g.
                // "Name" or "Name asc", is cleared.
                string[] listSort = new string[] { "ASC", "DESC" };
                foreach (var item in items)
                {
                    if (!string.IsNullOrEmpty(item.Sort))
                    {
                        string[] sort = item.Sort.Split(' ');

                        if (sort.Length != 2
                         || !DefaultColumnsState.Any(a => a.PropertyName == sort[0])
                         || !listSort.Contains(sort[1]))
                        {
                            item.Sort = string.Empty;
                        }
                    }
                }
            }
            // Assigned last, so the live list is only replaced by the fully repaired one.
            Tabs = items;
        }

        private static void SaveConfig()
        {
            if (!Initialized) return;

            try
            {
                // FileMode.Create creates or truncates the file, so the whole list is rewritten on
                // each save; failures are logged, not thrown.
                using (var writer = File.Open(ConfigFile, FileMode.Create, FileAccess.ReadWrite))
                {
                    var ser = new Custom.Xml.Serialization.CustomXmlSerializer(typeof(TabGroup[]));
                    ser.Serialize(writer, Tabs.ToArray());
                }
            }
            catch (Exception e)
            {
                LogHelper.ErrorException("Tabs xml file write error: " + e.Message, e);
            }
        }
    }

    #endregion

    #region Class, TabGroup описывает вкладку

    /// <summary>
    /// One tab, written as XML attributes id, name, marker, selected and sort, plus a Column array.
    /// A tab whose Marker is not None is a marker tab: RenameTab refuses it, and it is the only
    /// kind whose Sort is kept.
    /// </summary>
    [Serializable]
    public class TabGroup : ICloneable
    {
        private string _Sort;

        [System.Xml.Serialization.XmlAttribute("id")]
        public uint ID { get; set; }

        [System.Xml.Serialization.XmlAttribute("name"), System.ComponentModel.DefaultValue("")]
        public string Name { get; set; }

        [System.Xml.Serialization.XmlAttribute("marker"), System.ComponentModel.DefaultValue(MarkerColor.None)]
        public MarkerColor Marker { get; set; }

        [System.Xml.Serialization.XmlAttribute("selected"), System.ComponentModel.DefaultValue(false)]
        public bool Selected { get; set; }

        [System.Xml.Serialization.XmlAttribute("sort"), System.ComponentModel.DefaultValue("")]
        public string Sort
        {
            get
            {
                // Ordinary tabs always read an empty Sort, whatever _Sort holds; a marker tab
                // built with the three-argument constructor reads null until Sort is set.
                return Marker != MarkerColor.None ? _Sort : "";
            }
            set
            {
                _Sort = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool ReadOnly
        {
            get
            {
                return Marker != MarkerColor.None;
            }
        }

        [System.Xml.Serialization.XmlArrayItem(ElementName = "Column"),
        System.Xml.Serialization.XmlArray()]
        public ColumnConfig[] Columns { get; set; }

        public TabGroup()
        {
            ID = 0;
            Marker = MarkerColor.None;
            Name = string.Empty;
            // Columns starts as an empty array, so GetColumnsState can read Length on a new tab.
            Columns = new ColumnConfig[0];
            Sort = string.Empty;
            Selected = false;
        }

        public TabGroup(uint ID, string Name, MarkerColor Marker = MarkerColor.None)
        {
            this.ID = ID;
            this.Marker = Marker;
            this.Name = Name;
            this.Columns = new ColumnConfig[0];
            this.Selected = false;
        }

        /// <summary>
        /// Shallow copy: the clone shares its Columns array with the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    public class TabChangedEventArgs : EventArgs
    {
        public TabGroup Tab { get; }

        public TabChangedType ChangedType { get; }

        public TabChangedEventArgs(TabChangedType ChangedType, TabGroup Tab)
        {
            this.ChangedType = ChangedType;
            // A clone is stored, so later changes to the live tab, such as a rename, don't alter
            // args already raised; Tab must not be null.
            this.Tab = (TabGroup)Tab.Clone();
        }
    }

    public class SelectedTabChangedEventArgs : EventArgs
    {
        public TabGroup Tab { get; }

        public SelectedTabChangedEventArgs(TabGroup Tab)
        {
            this.Tab = (TabGroup)Tab.Clone();
        }
    }
    #endregion
}
