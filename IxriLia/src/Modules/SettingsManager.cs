/*
 * Keeps a locked, cached copy of one strategy's Settings_item beside the original and tells
 * listeners what changed between the two. In Tester and Real modes it subscribes to static status,
 * strategy, save and config events, filtering by id; on a save, ApplySettings compares the
 * original with the copy by reflection, re-clones, and raises PropertyChanged per changed
 * property, ControlValueChanged per changed control value, then SettingsChanged and SettingsSaved.
 * Status changes go to SettingsHelper in Real and Tester modes, while in Emulator mode the copy is
 * changed directly and the events are raised here. The event argument classes carry property
 * names, control names and the saved settings.
 */
using IxriLia.Strategy;
using StrategyInterface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace IxriLia.Modules
{

    public sealed class SettingsManager
    {
        /// <summary>
        /// The cached clone; it is replaced whole by CloneFromOriginal rather than changed field by
        /// field, except for Status.
        /// </summary>
        private ISettingsExtended _Settings;
        /// <summary>
        /// Static, so one subscriber hears the saves of every SettingsManager instance.
        /// </summary>
        public static event EventHandler<Modules.SettingsSavedEventArgs> SettingsSaved;

        public event EventHandler<SettingsPropertyChangedEventArgs> PropertyChanged;
        public event EventHandler SettingsChanged;
        public event EventHandler<ControlValueChangedEventArgs> ControlValueChanged;
        public event EventHandler<StatusChangedEventArgs> StatusChanged;
        
        public ISettingsExtended Settings
        {
            get
            {
                // The lock guards only reading the reference against a concurrent swap in
                // CloneFromOriginal; members of the returned object are read outside it.
                lock (lockObject)
                {
                    return _Settings;
                }
            }
        }

        /// <summary>
        /// The live settings item, changed elsewhere; ApplySettings measures the cached copy
        /// against it.
        /// </summary>
        public readonly Settings_item Original;
        readonly object lockObject = new object();

        public SettingsManager(Settings_item S)
        {
            Original = S;
            CloneFromOriginal();

            // Only these two modes subscribe to the static events; in other modes the copy changes
            // only through ApplySettings and ChangeSecurityStatus.
            if (S.Mode == TradeMode.Tester || S.Mode == TradeMode.Real)
            {
                Settings_item.StatusChanged += Settings_item_StatusChanged;
                Settings_item.StrategyChanged += Settings_item_StrategyChanged;
                SettingsHelper.OnSaveSettings += SettingsHelper_OnSaveSettings;
                SettingsHelper.OnCustomStrategyConfigUpdated += SettingsHelper_OnCustomStrategyConfigUpdated;
            }
        }

        /// <summary>
        /// Вызов события ControlValueChanged
        /// </summary>
        /// <param name="cName">имя элемента управления</param>
        public void OnControlValueChanged(string cName)
        {
            ControlValueChanged?.Invoke(this, new ControlValueChangedEventArgs(cName));
        }

        /// <summary>
        /// Копирует настройки стартегии, для их кэширования
        /// </summary>
        private void CloneFromOriginal()
        {
            lock (lockObject)
            {
                Settings_item item = Original.Clone();

                // These members are assigned from Original after cloning, so the copy keeps the
                // same identity, status, modules manager and price key whatever Clone copies.
                item.id = Original.id;
                // Marks the item as the cached copy, not the original.
                item.IsCopy = true;
                item.Status = Original.Status;
                item.ModulesManager = Original.ModulesManager;
                item.StrategyPriceKey = Original.StrategyPriceKey;

                _Settings = item;
            }
        }

        private void Settings_item_StrategyChanged(object sender, EventArgs e)
        {
            // The event is static and raised for any item, so only events for this strategy's id
            // are handled.
            if (Settings.id == ((Settings_item)sender).id)
            {
                if (Original.Enabled)
                {
                    // Disables the original whenever its strategy changes, before refreshing the
                    // copy.
                    Original.Enabled = false;
                }
                CloneFromOriginal();
            }
        }

        private void SettingsHelper_OnCustomStrategyConfigUpdated(object sender, CSConfigChangedEventArgs e)
        {
            //if a config is selected and it matches the ID of the updated config
            if(Settings.CustomStrategyConfigId !=0 && Settings.CustomStrategyConfigId == e.ID)
            {
                // A config id of 0 means none is chosen, so a config update with id 0 never
                // triggers a re-clone.
                CloneFromOriginal();
            }
           
        }

        private void Settings_item_StatusChanged(object sender, StatusChangedEventArgs e)
        {
            if (Settings.id == ((Settings_item)sender).id)
            {
                lock (lockObject)
                {
                    // Only Status is written into the copy, so edits to other settings that are
                    // not yet saved do not appear in it.
                    Settings.Status = e.NewStatus;
                }
                // Raised after the lock is released, so handlers that read Settings cannot
                // deadlock on it.
                PropertyChanged?.Invoke(this, new SettingsPropertyChangedEventArgs("Status", false));
                StatusChanged?.Invoke(this, new StatusChangedEventArgs(Settings.id, e.OldStatus, e.NewStatus));
            }
        }

        private void SettingsHelper_OnSaveSettings(object sender, EventArgs e)
        {
            ApplySettings();
        }
        /// <summary>
        /// Обновление настроек
        /// </summary>
        public void ApplySettings()
        {
            Type originalType = typeof(Settings_item);
            // Status is skipped because it is synced through the status events, not through saves.
            List<string> ignoreList = new List<string> { "Status" };

            PropertyInfo[] interfaceProperties = typeof(ISettings).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            PropertyInfo[] interfaceExtendedProperties = typeof(ISettingsExtended).GetProperties(BindingFlags.Public | BindingFlags.Instance);

            // Example: if Original has a new value where the copy still holds the old one, that
            // name is returned; value and primitive properties are compared with Equals after
            // boxing, and interface-typed values are compared member by member through
            // PublicInstancePropertiesEqual. Every interface property name must exist on
            // Settings_item, or GetProperty returns null and reading the value throws.
            var changedList = interfaceProperties.Union(interfaceExtendedProperties).ToArray()
                                                 .Where(pi => (pi.PropertyType.IsValueType || pi.PropertyType.IsPrimitive || pi.PropertyType.IsInterface) && !ignoreList.Contains(pi.Name))
                                                 .Select(pi => new { pi, selfValue = originalType.GetProperty(pi.Name).GetValue(Original, null) })
                                                 .Select(a => new { a, toValue = originalType.GetProperty(a.pi.Name).GetValue(Settings, null) })
                                                 .Where(a => (a.a.pi.PropertyType.IsInterface && !PublicInstancePropertiesEqual(originalType.GetProperty(a.a.pi.Name).PropertyType, a.a.selfValue, a.toValue))
                                                          || (!a.a.pi.PropertyType.IsInterface && a.a.selfValue != a.toValue && (a.a.selfValue == null || !a.a.selfValue.Equals(a.toValue))))
                                                 .Select(a => a.a.pi.Name).ToArray();

            // Control values must be read before re-cloning so they can be compared with the new
            // copy's values.
            var controlsValues = _Settings.getControlsValues();
            CloneFromOriginal();

            bool settingsChanged = false;

            if (changedList.Length > 0)
            {
                foreach (string pName in changedList)
                {
                    // IsExtended is true when the name belongs to ISettingsExtended, so listeners
                    // can tell extended settings from base ones.
                    PropertyChanged?.Invoke(this, new SettingsPropertyChangedEventArgs(pName, Array.Exists(interfaceExtendedProperties, a => a.Name == pName)));
                }
                settingsChanged = true;
            }

            var resultValues = _Settings.getControlsValues();
            List<string> changedControlsList = new List<string>();
            // A key that is missing from the old values counts as changed, while a key that
            // disappears from the new values raises nothing.
            foreach (var item in resultValues)
            {
                if (controlsValues.ContainsKey(item.Key))
                {
                    if (controlsValues[item.Key] != item.Value && (controlsValues[item.Key] == null || !controlsValues[item.Key].Equals(item.Value)))
                    {
                        changedControlsList.Add(item.Key);
                    }
                }
                else
                    changedControlsList.Add(item.Key);
            }

            if (changedControlsList.Count > 0)
            {
                foreach (var cName in changedControlsList)
                {
                    ControlValueChanged?.Invoke(this, new ControlValueChangedEventArgs(cName));
                }

                settingsChanged = true;
            }

            if (settingsChanged)
            {
                SettingsChanged?.Invoke(this, EventArgs.Empty);
            }
            // Raised on every save, changed or not, and it carries the original item rather than
            // the copy.
            SettingsSaved?.Invoke(this, new SettingsSavedEventArgs(Original));
        }
        
        private bool PublicInstancePropertiesEqual(Type type, object self, object to, params string[] ignore)
        {
            if (self != null && to != null)
            {
                var ignoreList = new List<string>(ignore);
                // Shallow compare: only value-type and primitive public properties are checked,
                // and any difference makes the result false.
                return !type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                            .Where(pi => !ignoreList.Contains(pi.Name) && (pi.PropertyType.IsValueType || pi.PropertyType.IsPrimitive))
                            .Select(pi => new { pi, selfValue = type.GetProperty(pi.Name).GetValue(self, null) })
                            .Select(a => new { a, toValue = type.GetProperty(a.pi.Name).GetValue(to, null) })
                            .Where(a => a.a.selfValue != a.toValue 
                                    && (a.a.selfValue == null || !a.a.selfValue.Equals(a.toValue)))
                            .Select(a => a.a.selfValue).Any();
            }
            // When either side is null this is reference equality, so two nulls are equal and null
            // against an object is not.
            return self == to;
        }

        private bool HaveChanges()
        {
            Type originalType = typeof(Settings_item);
            List<string> ignoreList = new List<string>();

            // Unlike ApplySettings, this compares the original with the copy with nothing ignored,
            // Status included, but without interface-typed properties.
            PropertyInfo[] interfaceProperties = typeof(ISettings).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            PropertyInfo[] interfaceExtendedProperties = typeof(ISettingsExtended).GetProperties(BindingFlags.Public | BindingFlags.Instance);

            //check self properties
            var changedList = interfaceProperties.Union(interfaceExtendedProperties)
                                                .Where(pi => (pi.PropertyType.IsValueType || pi.PropertyType.IsPrimitive) && !ignoreList.Contains(pi.Name))
                                                .Select(pi => new { pi, selfValue = originalType.GetProperty(pi.Name).GetValue(Original, null) })
                                                .Select(a => new { a, toValue = originalType.GetProperty(a.pi.Name).GetValue(Settings, null) })
                                                .Where(a => a.a.selfValue != a.toValue && (a.a.selfValue == null || !a.a.selfValue.Equals(a.toValue)))
                                                .Select(a => a.a.pi.Name).ToArray();
            if (changedList.Length > 0)
            {
                return true;
            }

            //check for changes in controls
            var controlsValues = _Settings.getControlsValues();
            // Looks for changes in the original's control values that the copy lacks, counting a
            // key missing from the copy as changed.
            var realControlsValues = Original.getControlsValues();

            List<string> changedcontrolList = new List<string>();
            foreach (var item in realControlsValues)
            {
                if (controlsValues.ContainsKey(item.Key))
                {
                    if (controlsValues[item.Key] != item.Value && (controlsValues[item.Key] == null || !controlsValues[item.Key].Equals(item.Value)))
                    {
                        changedcontrolList.Add(item.Key);
                    }
                }
                else
                    changedcontrolList.Add(item.Key);
            }

            if (changedcontrolList.Count > 0)
            {
                return true;
            }

            return false;
        }

        public void ChangeSecurityStatus(SecurityStatus Status)
        {
            // Setting the status it already has raises no events.
            if (Settings.Status == Status)
            {
                return;
            }

            if (Settings.Mode == TradeMode.Real || Settings.Mode == TradeMode.Tester)
            {
                // In these modes only the original is passed to SettingsHelper; the copy follows
                // when Settings_item.StatusChanged reaches Settings_item_StatusChanged for this
                // id.
                SettingsHelper.ChangeSecurityStatus(Original,Status);
            }
            else if(Settings.Mode == TradeMode.Emulator)
            {
                // Emulator mode subscribed to no static events, so the copy is set here and both
                // events are raised directly, in the same order as in the handler for Real and
                // Tester modes.
                var oldStatus = Settings.Status;
                Settings.Status = Status;
                PropertyChanged?.Invoke(this, new SettingsPropertyChangedEventArgs("Status", false));
                StatusChanged?.Invoke(this, new StatusChangedEventArgs(Settings.id, oldStatus, Status));
            }
        }
    }
    /// <summary>
    /// Carries the name of a changed settings property and whether it belongs to ISettingsExtended.
    /// </summary>
    public class SettingsPropertyChangedEventArgs : EventArgs
    {
        public string PropertyName { get; }
        public bool IsExtended { get; }

        public SettingsPropertyChangedEventArgs(string propertyName, bool isExtended)
        {
            PropertyName = propertyName;
            IsExtended = isExtended;
        }
    }

    public class ControlValueChangedEventArgs: EventArgs
    {
        public string ControlName { get; }

        public ControlValueChangedEventArgs(string controlName)
        {
            ControlName = controlName;
        }
    }

    /// <summary>
    /// ApplySettings passes Original here, so subscribers get the live item, not the cached copy.
    /// </summary>
    public class SettingsSavedEventArgs : EventArgs
    {
        public ISettingsExtended Settings { get; }

        public SettingsSavedEventArgs(ISettingsExtended Settings)
        {
            this.Settings = Settings;
        }
    }

}
