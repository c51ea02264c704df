/*
 * Keeps the in-memory list of security settings items and the bookkeeping around it. The static
 * constructor loads the list from Trade.cfg under Program.ConfigPath, and SaveSettings writes it
 * back. AddItem, DeleteItem, CloneItem and ImportSecFromFile change the list and raise
 * OnSecListChanged with the item's tab and marker. Handlers for strategy data events look items up
 * by id and update them on the main form's thread. Status changes of items fill ActiveSecurities,
 * a thread-safe set of snapshots that decides which connector parameter and L2 quote subscriptions
 * are kept, with SetActiveDOM adding the quotes of the displayed item on top.
 */
using Custom.Xml.Serialization;
using IxriLia.Components;
using IxriLia.Components.Log;
using IxriLia.Connector;
using IxriLia.Strategy;
using StrategyInterface;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace IxriLia
{
    #region EventArgs
    /// <summary>
    /// Snapshot of a settings item, taken by Settings_item_StatusChanged when the item's status is
    /// not Disabled. Every value is fixed at construction except IsUsedOnQuote, which
    /// SubscribeL2Quotes and UnSubscribeL2Quotes flip to mark whether this row currently holds the
    /// L2 quote subscription of its class and security code.
    /// </summary>
    public class ActiveSecInfo : ISecInfo
    {
        #region Properties
        public int Id { get; }
        public string SecCode { get; }
        public string ClassCode { get; }
        public string Account { get; }
        public string ClientCode { get; }
        public string StrategyName { get; }
        public bool IsUsedOnQuote { get; set; }
        public TradeMode Mode { get; }
        public int LimitKind { get; }
        public bool EMU_LogDeals { get; }
        public string EMU_Account { get; }
        #endregion
        public ActiveSecInfo(int Id,
                             string SecCode,
                             string ClassCode,
                             string Account,
                             string ClientCode,
                             int LimitKind,
                             string StrategyName,
                             bool IsUsedOnQuote,
                             bool EMU_LogDeals,
                             string EMU_Account,
                             TradeMode Mode)
        {
            this.Id = Id;
            this.SecCode = SecCode;
            this.ClassCode = ClassCode;
            this.Account = Account;
            this.ClientCode = ClientCode;
            this.LimitKind = LimitKind;
            this.StrategyName = StrategyName;
            this.IsUsedOnQuote = IsUsedOnQuote;
            this.EMU_LogDeals = EMU_LogDeals;
            this.EMU_Account = EMU_Account;
            this.Mode = Mode;
        }
    }
    /// <summary>
    /// Carries the tab id and marker that the item had when the change happened. Listeners can
    /// therefore find the row even after the item has moved; DeleteItem, for example, builds these
    /// args before it resets the item's Marker.
    /// </summary>
    public class SecListChangedEventArgs : EventArgs
    {
        public int Id { get; }
        public uint TabGroupID { get; }
        public MarkerColor Marker { get; }
        public ListChangedType ListChangedType { get; }
        public SecListChangedEventArgs(ListChangedType ListChangedType, int Id, uint TabGroupID, MarkerColor Marker)
        {
            this.ListChangedType = ListChangedType;
            this.Id = Id;
            this.TabGroupID = TabGroupID;
            this.Marker = Marker;
        }
    }
    /// <summary>
    /// Raised by SetSelectedSecurityID with the new id and the id it replaced.
    /// </summary>
    public class SelectedSecurityChangedEventArgs : EventArgs
    {
        public int ID { get; }
        public int PrevID { get; }
        public SelectedSecurityChangedEventArgs(int ID, int PrevID)
        {
            this.ID = ID;
            this.PrevID = PrevID;
        }
    }
    #endregion
    internal static class SettingsHelper
    {
        /// <summary>
        /// Starts at 0, so the first selection reports PrevID 0.
        /// </summary>
        private static int _SelectedSecurityID = 0;
        public static event EventHandler<EventArgs> OnSaveSettings,OnLoadSettings;
        public static event EventHandler<CSConfigChangedEventArgs> OnCustomStrategyConfigUpdated;
        public static event EventHandler<SecListChangedEventArgs> OnSecListChanged;
        /// <summary>
        /// Raises OnSelectedSecurityChanged on every call, even when id equals the current
        /// selection.
        /// </summary>
        public static void SetSelectedSecurityID(int id)
        {
            int prev_id = SettingsHelper._SelectedSecurityID;
            SettingsHelper._SelectedSecurityID = id;
            SettingsHelper.OnSelectedSecurityChanged?.Invoke(null, new SelectedSecurityChangedEventArgs(id, prev_id));
        }
        public static event EventHandler<SelectedSecurityChangedEventArgs> OnSelectedSecurityChanged;
        
        /// <summary>
        /// Set once in the static constructor, before LoadSettings reads it.
        /// </summary>
        private static readonly string ConfigFile;
        /// <summary>
        /// Lazily built by GetFakeList and then reused for the whole process.
        /// </summary>
        private static Settings_item[] FakeList = null;
        /// <summary>
        /// ConfigFile must be assigned before LoadSettings runs. Settings_item.StatusChanged is
        /// attached only after loading, so the status rewrites done inside LoadSettings do not
        /// reach Settings_item_StatusChanged.
        /// </summary>
        static SettingsHelper()
        {
            SettingsHelper.ConfigFile = System.IO.Path.Combine(Program.ConfigPath, "Trade.cfg");
            SettingsHelper.Settings_list = LoadSettings();
            SettingsHelper.OnLoadSettings?.Invoke(null,EventArgs.Empty);

            CustomStrategyHelper.ConfigChanged += CustomStrategyHelper_ConfigChanged;
            StrategyDataHelper.InfoBoxValueChanged += DataHelper_InfoBoxValueChanged;
            StrategyDataHelper.ControlColorChanged += DataHelper_ControlColorChanged;
            StrategyDataHelper.ControlLabelColorChanged += DataHelper_ControlLabelColorChanged;
            
            Settings_item.StatusChanged += Settings_item_StatusChanged;
            SettingsFilter.TabGroupChanged += SettingsFilter_TabGroupChanged;
            SettingsFilter.MarkerChanged += SettingsFilter_MarkerChanged;
        }



        /// <summary>
        /// Returns a new list, so callers can enumerate it while items are added or removed; the
        /// items themselves are the shared instances.
        /// </summary>
        public static List<Settings_item> GetSettingsList()
        {
            return SettingsHelper.Settings_list.ToList();
        }
        /// <summary>
        /// If the tab is unknown or has no marker, items are selected by TabGroupID. A marker tab
        /// instead shows every item with that marker, whatever its TabGroupID. Both results are
        /// sorted by Ordering.
        /// </summary>
        public static List<Settings_item> GetSettingsList(uint TabGroupID)
        {
            TabGroup Tab = SettingsFilterTabs.GetTab(TabGroupID);
            if (Tab == null || Tab.Marker == MarkerColor.None)
                return SettingsHelper.Settings_list.Where(a => a.TabGroupID == TabGroupID).OrderBy(a=>a.Ordering).ToList();
            return SettingsHelper.Settings_list.Where(a => a.Marker == Tab.Marker).OrderBy(a => a.Ordering).ToList();
        }
        public static List<Settings_item> GetSettingsList(MarkerColor Marker)
        {
            return SettingsHelper.Settings_list.Where(a => a.Marker == Marker).OrderBy(a => a.Ordering).ToList();
        }
        /// <summary>
        /// Builds a single placeholder item with IsFake set and empty codes, calls InitializeData
        /// on it, and caches it. Each call returns a fresh one-element list holding that same
        /// instance.
        /// </summary>
        public static List<Settings_item> GetFakeList()
        {
            if (FakeList == null)
            {
                FakeList = new Settings_item[1];
                Settings_item new_item = new Settings_item() 
                { 
                    IsFake = true, 
                    ClientCode = string.Empty, 
                    Real_Account = string.Empty, 
                    SecCode = string.Empty,
                    ClassCode = string.Empty, 
                    EMU_Account = string.Empty, 
                    PosType = 0, 
                    EnableStopLossModule = false 
                };
                new_item.InitializeData();
                FakeList[0] = new_item;
            }
            return FakeList.ToList();
        }
        /// <summary>
        /// Returns null when no item has the id; SingleOrDefault throws if two items share it.
        /// </summary>
        public static Settings_item GetSettings(int id)
        {
            return SettingsHelper.Settings_list.SingleOrDefault(a => a.id == id);
        }



        /// <summary>
        /// Runs the change on the main form's thread and does nothing if MainForm.Instance is null.
        /// The item is looked up again by id, so S only supplies the id and need not be the stored
        /// instance.
        /// </summary>
        public static void ChangeSecurityStatus(ISettingsExtended S, SecurityStatus Status)
        {
            MainForm.Instance?.Invoke(() =>
            {
                Settings_item sec = SettingsHelper.GetSettings(S.id);
                if (sec != null)
                    sec.Status = Status;
            });
        }
        /// <summary>
        /// Marshals onto the main form's thread. The event is ignored when the id is unknown or the
        /// item has no InfoData entry whose key equals the control name; a duplicated key makes
        /// SingleOrDefault throw.
        /// </summary>
        private static void DataHelper_InfoBoxValueChanged(object sender, InfoBoxValueEventArgs e)
        {
            MainForm.Instance?.Invoke(() =>
            {
                Settings_item sec = GetSettings(e.Id); ;
                if (sec != null)
                {
                    InfoBoxData IBItem = sec.InfoData.SingleOrDefault(a => a.Key == e.ControlName);
                    if (IBItem != null)
                    {
                        if (IBItem.Value != e.Value)//Если значение отличается, обновляем
                            IBItem.Value = e.Value;
                    }
                }
            });            
        }
        /// <summary>
        /// Same pattern: find the item by id on the UI thread and let it apply the colour. An
        /// unknown id is ignored.
        /// </summary>
        private static void DataHelper_ControlColorChanged(object sender, ControlColorEventArgs e)
        {
            MainForm.Instance?.Invoke(() =>
            {
                Settings_item sec = GetSettings(e.Id);
                sec?.SetControlColor(e);
            });
        }
        /// <summary>
        /// Same as the control colour handler, but for the label colour.
        /// </summary>
        private static void DataHelper_ControlLabelColorChanged(object sender, ControlLabelColorEventArgs e)
        {
            MainForm.Instance?.Invoke(() =>
            {
                Settings_item sec = GetSettings(e.Id);
                sec?.SetControlLabelColor(e);
            });
        }
        /// <summary>
        /// Runs on the thread that raised the config event, not through MainForm. Every
        /// custom-strategy item bound to the changed config is disabled first. On delete, the
        /// binding is cleared to 0. On change, the strategy is rebuilt and
        /// OnCustomStrategyConfigUpdated is raised with the item as sender. Any other change type
        /// only disables the item.
        /// </summary>
        private static void CustomStrategyHelper_ConfigChanged(object sender, CSConfigChangedEventArgs e)
        {
            foreach (var S in Settings_list)
            {
                if (S.IsCustomStrategy && S.CustomStrategyConfigId == e.ID)
                {
                    if (S.Status != SecurityStatus.Disabled)
                        S.Status = SecurityStatus.Disabled;

                    if (e.ListChangedType == ListChangedType.ItemDeleted)
                        S.CustomStrategyConfigId = 0;
                    else if (e.ListChangedType == ListChangedType.ItemChanged)
                    {
                        S.UpdateStrategy();
                        OnCustomStrategyConfigUpdated?.Invoke(S, e);
                    }
                }
            }
        }
        /// <summary>
        /// FileMode.Create overwrites an existing file with the single serialized item.
        /// </summary>
        public static void ExportSecToFile(string file, Settings_item S)
        {
            using (FileStream fs = File.Open(file, FileMode.Create, FileAccess.ReadWrite))
            {
                CustomXmlSerializer xmlSer = new CustomXmlSerializer(typeof(Settings_item));
                xmlSer.Serialize(fs, S);
            }
        }
        /// <summary>
        /// Refuses the import once the list holds Maximum_Items, since Count + 1 must not exceed
        /// it: at 1000 items the import stops and logs a warning. A null stream does nothing, and a
        /// file that does not hold a Settings_item is ignored. Read errors, and a null tab, end in
        /// the catch and are logged. The imported item is always disabled.
        /// </summary>
        public static void ImportSecFromFile(Stream file, TabGroup tab)
        {
            if (SettingsHelper.Settings_list.Count + 1 > SettingsHelper.Maximum_Items)
            {
                LogHelper.Add("Ошибка при импорте. Достигнут максимум инструментов!", LogIcon.Warning);
                return;
            }

            try
            {
                if(file != null)
                {
                    using (StreamReader reader = new StreamReader(file))
                    {
                        CustomXmlSerializer xmlSer = new CustomXmlSerializer(typeof(Settings_item));
                        object Deserialized = xmlSer.Deserialize(reader.BaseStream);
                        if(Deserialized is Settings_item)
                        {
                            Settings_item ImportedSec = Deserialized as Settings_item;
                            ImportedSec.Status = SecurityStatus.Disabled;

                            // Under a marker tab, the item takes the marker and Ordering 0. Its
                            // TabGroupID points to the tab with the import name, and that tab is
                            // created without a marker if it is missing. A negative id from AddTab
                            // falls back to 0.
                            if(tab.Marker != MarkerColor.None)
                            {
                                ImportedSec.Marker = tab.Marker;
                                ImportedSec.Ordering = 0;

                                #region Find tab with name "Импортировано"
                                string import_tab_name = "Импортировано";
                                TabGroup ImportedTab = SettingsFilterTabs.GetTabs().FirstOrDefault(a => a.Name == import_tab_name);
                                if (ImportedTab != null)
                                    ImportedSec.TabGroupID = ImportedTab.ID;
                                else
                                {
                                    int new_tab_id = SettingsFilterTabs.AddTab(import_tab_name, MarkerColor.None);
                                    ImportedSec.TabGroupID = new_tab_id >= 0 ? (uint)new_tab_id : 0;
                                }
                                #endregion
                            }
                            else
                            {
                                // Under a plain tab, the item is appended. Ordering is the tab's
                                // item count before the add: with items ordered 0, 1 and 2, the
                                // import gets 3.
                                ImportedSec.Marker = MarkerColor.None;
                                ImportedSec.TabGroupID = tab.ID;
                                ImportedSec.Ordering = GetSettingsList(tab.ID).Count;
                            }

                            SettingsHelper.Settings_list.Add(ImportedSec);
                            SettingsHelper.OnSecListChanged?.Invoke(null, new SecListChangedEventArgs(ListChangedType.ItemAdded, ImportedSec.id, ImportedSec.TabGroupID, ImportedSec.Marker));                            
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.ErrorException("Ошибка при импорте файла конфигурации", e);
            }
        }
        /// <summary>
        /// Codes of the single default item created when no settings could be loaded.
        /// </summary>
        private const string Legacy_Security_SecCode = "SBER";
        private const string Legacy_Security_ClassCode = "TQBR";
        /// <summary>
        /// Id of the item whose L2 quotes are displayed; 0 means none.
        /// </summary>
        private static int _ActiveDOM_ID = 0;
        /// <summary>
        /// Returns the list read from ConfigFile. A missing file, a read or parse error, or a root
        /// object that is not a List&lt;Settings_item&gt; yields a one-item list built from the
        /// default codes. Afterwards the running items are capped and their statuses rewritten.
        /// </summary>
        private static List<Settings_item> LoadSettings()
        {
            List<Settings_item> _Settings_list = null;
            if (File.Exists(SettingsHelper.ConfigFile))
            {
                try
                {
                    using (FileStream file = File.OpenRead(SettingsHelper.ConfigFile))
                    {
                        CustomXmlSerializer xmlSer = new CustomXmlSerializer(typeof(List<Settings_item>));
                        object Deserialized = xmlSer.Deserialize(file);
                        if (Deserialized is List<Settings_item>)
                            _Settings_list = Deserialized as List<Settings_item>;
                    }
                }
                catch (Exception e)
                {
                    LogHelper.ErrorException("Settings xml file read error: " + e.Message, e);
                }
            }

            if (_Settings_list == null)
            {
                _Settings_list = new List<Settings_item>();

                Settings_item default_item = new Settings_item()
                {
                    SecCode = Legacy_Security_SecCode,
                    ClassCode = Legacy_Security_ClassCode,
                };
                default_item.InitializeData();
                _Settings_list.Add(default_item);
            }

            //Run maximum 10 securities in the same time
            int sec_count = 0;
            // Disabled items are left alone and not counted. The others are checked in list order.
            // For example, with 12 non-disabled items, the first 10 become ConnectionError and the
            // last 2 become Disabled.
            foreach (var S in _Settings_list)
            {
                if (S.Status != SecurityStatus.Disabled)
                {
                    if (sec_count < 10)
                    {
                        sec_count++;
                        S.Status = SecurityStatus.ConnectionError;
                    }
                    else
                        S.Status = SecurityStatus.Disabled;
                }
            }
            return _Settings_list;
        }
        /// <summary>
        /// Serializes a snapshot copy of the list, truncating the old file. OnSaveSettings is
        /// raised only after a successful write, and errors are logged instead of thrown.
        /// </summary>
        public static void SaveSettings()
        {
            try
            {                
                using (FileStream file = File.Open(SettingsHelper.ConfigFile, FileMode.Create, FileAccess.ReadWrite))
                {
                    CustomXmlSerializer xmlSer = new CustomXmlSerializer(typeof(List<Settings_item>));
                    xmlSer.Serialize(file, SettingsHelper.Settings_list.ToList());
                }
                OnSaveSettings?.Invoke(null, System.EventArgs.Empty);
            }
            catch (Exception e)
            {
                LogHelper.ErrorException("Settings xml file write error: " + e.Message, e);
            }
        }
        /// <summary>
        /// Cap shared by AddItem, ImportSecFromFile and CloneItem.
        /// </summary>
        private static int Maximum_Items = 1000;
        /// <summary>
        /// Assigned in the static constructor; every public method assumes it is not null.
        /// </summary>
        private static List<Settings_item> Settings_list;
        /// <summary>
        /// Returns false, without adding, once the list holds Maximum_Items. With a null tab, the
        /// item keeps what InitializeData gave it. A marker tab gets TabGroupID 0 and Ordering 0. A
        /// plain tab appends the item after the items it already holds. OnSecListChanged is raised
        /// after the item is in the list.
        /// </summary>
        public static bool AddItem(TabGroup tab)
        {
            if (SettingsHelper.Settings_list.Count < Maximum_Items)
            {
                Settings_item s = new Settings_item();
                s.InitializeData();

                if(tab != null)
                {
                    if(tab.Marker != MarkerColor.None)
                    {
                        s.Marker = tab.Marker;
                        s.TabGroupID = 0;
                        s.Ordering = 0;
                    }
                    else
                    {
                        s.Marker = MarkerColor.None;
                        s.TabGroupID = tab.ID;
                        s.Ordering = GetSettingsList(tab.ID).Count;
                    }
                }

                SettingsHelper.Settings_list.Add(s);
                SettingsHelper.OnSecListChanged?.Invoke(null, new SecListChangedEventArgs(ListChangedType.ItemAdded, s.id, s.TabGroupID, s.Marker));
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Removes by reference and returns whether the item was found. The event args are built
        /// before the Marker is reset, so listeners get the old tab and marker. The item is
        /// disabled and unmarked before the event, and Dispose comes last, so the item is still
        /// usable while listeners run.
        /// </summary>
        public static bool DeleteItem(Settings_item S)
        {
            bool IsDeleted = false;
            if (SettingsHelper.Settings_list.Count > 0)
            {
                IsDeleted = SettingsHelper.Settings_list.Remove(S);
                if (IsDeleted)
                {
                    SecListChangedEventArgs args = new SecListChangedEventArgs(ListChangedType.ItemDeleted, S.id, S.TabGroupID, S.Marker);

                    if (S.Enabled)
                        S.Enabled = false;

                    if (S.Marker != MarkerColor.None)
                        S.Marker = MarkerColor.None;

                    OnSecListChanged?.Invoke(null, args);
                    S.Dispose();
                }
            }
            return IsDeleted;
        }
        /// <summary>
        /// Makes a copy through an XML round trip, so only what the serializer writes is copied.
        /// The clone is disabled and keeps the id, tab and marker read back from the source's data.
        /// The limit check and the logging on failure match ImportSecFromFile.
        /// </summary>
        public static void CloneItem(Settings_item Settings)
        {
            if (SettingsHelper.Settings_list.Count + 1 > Maximum_Items)
            {
                LogHelper.Add("Ошибка при импорте. Достигнут максимум инструментов!", LogIcon.Warning);
                return;
            }
            try
            {
                Settings_item clone;
                using (MemoryStream MS = new MemoryStream())
                {
                    CustomXmlSerializer xmlSer = new CustomXmlSerializer(typeof(Settings_item));
                    xmlSer.Serialize(MS, Settings);
                    // Serialization leaves the stream at its end; without rewinding,
                    // deserialization would start reading at the end of the stream.
                    MS.Seek(0, SeekOrigin.Begin);

                    CustomXmlSerializer xmlDeSer = new CustomXmlSerializer(typeof(Settings_item));
                    clone = (Settings_item)xmlDeSer.Deserialize(MS);
                    clone.Status = SecurityStatus.Disabled;

                    SettingsHelper.Settings_list.Add(clone);
                    SettingsHelper.OnSecListChanged?.Invoke(null, new SecListChangedEventArgs(ListChangedType.ItemAdded, clone.id, clone.TabGroupID, clone.Marker));
                }
            }
            catch (Exception e)
            {
                LogHelper.ErrorException("Ошибка при копировании инструмента: " + e.Message, e);
            }
        }

        #region Active Securities
        /// <summary>
        /// Holds one row per non-disabled item, kept by Settings_item_StatusChanged. It is read by
        /// the L2 subscription methods to decide whether a class and security code pair still needs
        /// its subscriptions.
        /// </summary>
        public static ThreadSafeCollection<ActiveSecInfo> ActiveSecurities { get; } = new ThreadSafeCollection<ActiveSecInfo>();
        /// <summary>
        /// The previous item's quotes are released before the new id is stored. Passing the same id
        /// releases and then re-subscribes, and passing 0 only releases.
        /// </summary>
        public static void SetActiveDOM(int id)
        {
            SettingsHelper.UnSubscribeL2Quotes(SettingsHelper._ActiveDOM_ID);
            SettingsHelper._ActiveDOM_ID = id;
            SettingsHelper.SubscribeL2Quotes(id);
        }
        /// <summary>
        /// Subscribes only when a row for the id exists and is not already using quotes. An item
        /// that is disabled (no row), or a row that already holds the quotes, leads to no second
        /// subscription.
        /// </summary>
        private static void SubscribeL2Quotes(int id)
        {
            if (id == 0)
                return;

            ActiveSecInfo x = ActiveSecurities.SingleOrDefault(s => s.Id == id && s.IsUsedOnQuote == false);
            if(x != null)
            {
                x.IsUsedOnQuote = true;
                ConnectorHelper.Connector.SubscribeL2Quotes(x.ClassCode, x.SecCode);
            }
        }
        /// <summary>
        /// Skips items that are unknown or whose strategy itself uses quotes, since they keep their
        /// subscription. Otherwise the row's flag is cleared.
        /// </summary>
        private static void UnSubscribeL2Quotes(int id)
        {
            if (id == 0)
                return;
            
            Settings_item S = SettingsHelper.GetSettings(id);

            if (S == null || S.IsStrategyUsedOnQuote)
                return;

            ActiveSecInfo x = ActiveSecurities.SingleOrDefault(s => s.Id == id && s.IsUsedOnQuote == true);
            if (x != null)
                x.IsUsedOnQuote = false;
            //------------Проверяем остается ли бумага подписанной-------------------
            if(ActiveSecurities.Where(s => s.ClassCode == S.ClassCode && s.SecCode == S.SecCode && s.IsUsedOnQuote).Count() == 0)
            {
                ConnectorHelper.Connector.UnSubscribeL2Quotes(S.ClassCode, S.SecCode);
            }
        }
        #endregion
        /// <summary>
        /// Any status other than Disabled writes a fresh snapshot. Its IsUsedOnQuote is true when
        /// the strategy uses quotes or the item is the active DOM. Turning to Disabled removes the
        /// row and drops subscriptions that no remaining row needs.
        /// </summary>
        private static void Settings_item_StatusChanged(object sender, StatusChangedEventArgs e)
        {
            Settings_item S = (Settings_item)sender;
            if (e.NewStatus != SecurityStatus.Disabled)
            {
                // ---------------Добавляем строку в потокобезопасный список ---------------------
                var info = new ActiveSecInfo(
                    S.id,
                    S.SecCode,
                    S.ClassCode,
                    S.Account,
                    S.ClientCode,
                    S.LimitKind,
                    S.DGStrategyName,
                    S.IsStrategyUsedOnQuote || S.id == SettingsHelper._ActiveDOM_ID,
                    S.EMU_LogDeals,
                    S.EMU_Account,
                    S.Mode);
                // Replaces an existing row with the same id, so repeated status changes keep one
                // row per item.
                ActiveSecurities.AddOrUpdate(info, s => s.Id == e.Id);

                //---------------Подписка на параметры бумаги в Квике-----------------------
                if (info.IsUsedOnQuote)
                {
                    ConnectorHelper.Connector.SubscribeL2Quotes(S.ClassCode, S.SecCode);
                }
                else
                {
                    // The other branch, taken when the quotes are not used: server-side
                    // subscription only.
                    ConnectorHelper.Connector.ServerSubscribeL2Quotes(S.ClassCode, S.SecCode);//Подписываем, но не используем котировки
                }

                //----------Подписываемся на важные параметры Лучшая цена Спроса/Лучшая цена предложения---------
                List<SecurityParams> paramsList = new List<SecurityParams>();

                //базовые параметры
                paramsList.AddRange(new SecurityParams[]{
                    SecurityParams.Classcode, SecurityParams.SecCode, 
                    SecurityParams.Bid, SecurityParams.Offer,
                    SecurityParams.Last, SecurityParams.TimeMediumBid,
                    SecurityParams.TimeMediumOffer, SecurityParams.Precision, 
                    SecurityParams.CLeartradE, SecurityParams.TradingStatus, 
                    SecurityParams.sec_class, SecurityParams.QUOTE_TIME });

                //Параметры для гос. облигаций
                if (ConnectorHelper.MICEX_BOND_CODES.Contains(S.ClassCode))
                {
                    paramsList.AddRange(new SecurityParams[]{ SecurityParams.SEC_SHORT_NAME, SecurityParams.Limlong, 
                        SecurityParams.MatDate, SecurityParams.PrevLegalCloseDate,
                        SecurityParams.CoupondDate, SecurityParams.CouponPeriod,
                        SecurityParams.NominalDate, SecurityParams.BSIZE });
                }

                // Параметры ММВБ
                if (S.Exchange == ExchangeType.MICEX)
                { // основной
                    paramsList.AddRange(new SecurityParams[]{SecurityParams.LotSize, SecurityParams._lotBid, 
                        SecurityParams._lotOffer, SecurityParams._hiPosL, 
                        SecurityParams._hiPosS, SecurityParams._hiPosAO, 
                        SecurityParams.Status,
                        SecurityParams.PRIMARYDIST});
                }
                else if ((S.Exchange == ExchangeType.FORTS) ||
                         (S.Exchange == ExchangeType.FORTS) ||
                         (S.Exchange == ExchangeType.FORTS))
                { // и РТС
                    paramsList.AddRange(new SecurityParams[]{
                        SecurityParams.OpenPosition, SecurityParams.BuyDeposit, 
                        SecurityParams.SellDeposit});
                }
                ConnectorHelper.Connector.SubscribeOnParam(S.ClassCode, S.SecCode, paramsList.ToArray());

                // Fetched after the subscriptions. When the connector returns info, the same
                // object goes to both algo order settings; when it returns null, their SInfo is
                // left as it was.
                StrategyInterface.ISecurityInfo a = ConnectorHelper.Connector.getSecurityInfo(S.ClassCode, S.SecCode);
                if(a != null)
                {
                    S.OpenAlgoOrdersSettings.SInfo = a;
                    S.CloseAlgoOrdersSettings.SInfo = a;
                }
            }
            else
            {
                // ---------------Удаляем строку из потокобезопасного списка ---------------------
                {
                    // Removes the item's own row first, so the checks below only see other active
                    // items.
                    ActiveSecInfo info = ActiveSecurities.SingleOrDefault(s => s.Id == e.Id);
                    if (info != null)
                        ActiveSecurities.Remove(info);
                }
                // Parameters are unsubscribed only when no other active row shares the class and
                // security code.
                if(ActiveSecurities.Where(s => s.ClassCode == S.ClassCode && s.SecCode == S.SecCode).Count() == 0)
                {
                    ConnectorHelper.Connector.UnSubscribeOnParam(S.ClassCode, S.SecCode);
                }

                //------------Проверяем остается ли бумага подписанной-------------------
                if (ActiveSecurities.Where(s => s.ClassCode == S.ClassCode && s.SecCode == S.SecCode && s.IsUsedOnQuote).Count() == 0)
                {
                    ConnectorHelper.Connector.UnSubscribeL2Quotes(S.ClassCode, S.SecCode);
                }
            }
        }
        /// <summary>
        /// Moves the item to the end of the new tab's ordering. It then reports a delete from the
        /// old tab and an add to the new one; a tab id that SettingsFilterTabs does not know skips
        /// its event.
        /// </summary>
        private static void SettingsFilter_TabGroupChanged(object sender, TabGroupChangedEventArgs e)
        {
            if (sender is Settings_item S)
            {
                S.Ordering = GetSettingsList(e.NewValue).Count;

                TabGroup OldTab = SettingsFilterTabs.GetTab(e.OldValue);
                if (OldTab != null)
                    SettingsHelper.OnSecListChanged?.Invoke(null, new SecListChangedEventArgs(ListChangedType.ItemDeleted, S.id, OldTab.ID, S.Marker));

                TabGroup NewTab = SettingsFilterTabs.GetTab(e.NewValue);
                if (NewTab != null)
                    SettingsHelper.OnSecListChanged?.Invoke(null, new SecListChangedEventArgs(ListChangedType.ItemAdded, S.id, NewTab.ID, S.Marker));
            }
        }
        /// <summary>
        /// Creates an unnamed tab for a new marker that has none yet, then announces the item's add
        /// to that tab. For the old marker, if no items carry it any more, its tab is removed
        /// instead of raising an item-deleted event; otherwise the delete is reported for the old
        /// tab.
        /// </summary>
        private static void SettingsFilter_MarkerChanged(object sender, MarkerChangedEventArgs e)
        {
            if(sender is Settings_item S)
            {
                TabGroup[] AllTabs = SettingsFilterTabs.GetTabs();
                //Add new tab if it still doesnt exist
                if(e.NewValue != MarkerColor.None && !AllTabs.Any(a=>a.Marker == e.NewValue))
                    SettingsFilterTabs.AddTab(String.Empty, e.NewValue);
                
                if(e.NewValue != MarkerColor.None)
                {
                    TabGroup NewTab = SettingsFilterTabs.GetTab(e.NewValue);
                    if (NewTab != null)
                        SettingsHelper.OnSecListChanged?.Invoke(null, new SecListChangedEventArgs(ListChangedType.ItemAdded, S.id, NewTab.ID, e.NewValue));
                }
                if (e.OldValue != MarkerColor.None)
                {
                    TabGroup OldTab = SettingsFilterTabs.GetTab(e.OldValue);
                    if(OldTab != null)
                    {
                        if(GetSettingsList(e.OldValue).Count == 0)//Таб с маркером опустел, удаляем его
                        {
                            SettingsFilterTabs.RemoveTab(OldTab.ID);
                        }
                        else
                            SettingsHelper.OnSecListChanged?.Invoke(null, new SecListChangedEventArgs(ListChangedType.ItemDeleted, S.id, OldTab.ID, e.OldValue));
                    }
                }
            }
        }
    }
}
