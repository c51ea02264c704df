using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;
using StrategyInterface;

namespace IxriLia
{
    /// <summary>
    /// The grouping part of an instrument's settings: its tab, its colour marker and its place in
    /// the tab. TabGroupID, Marker and Ordering are saved with the settings. Changes of the tab and
    /// of the marker are announced through the static events (the sender is the item) once the
    /// item is initialized, so loading, importing and cloning stay quiet.
    /// </summary>
    [Serializable]
    public abstract class SettingsFilter
    {
        public static event EventHandler<TabGroupChangedEventArgs> TabGroupChanged;
        public static event EventHandler<MarkerChangedEventArgs> MarkerChanged;

        private uint _TabGroupID;
        public uint TabGroupID
        {
            get
            {
                return _TabGroupID;
            }
            set
            {
                uint old = _TabGroupID;
                _TabGroupID = value;
                if (Initialized && old != value)
                    TabGroupChanged?.Invoke(this, new TabGroupChangedEventArgs(old, value));
            }
        }

        private MarkerColor _Marker;
        public MarkerColor Marker
        {
            get
            {
                return _Marker;
            }
            set
            {
                MarkerColor old = _Marker;
                _Marker = value;
                if (Initialized && old != value)
                    MarkerChanged?.Invoke(this, new MarkerChangedEventArgs(old, value));
            }
        }

        /// <summary>
        /// Name of the item's tab, by which the tester's instrument list groups its items.
        /// </summary>
        [XmlIgnore]
        public string TabGroupName => Components.SettingsFilterTabs.GetTab(TabGroupID)?.Name;

        public int Ordering { get; set; }

        [XmlIgnore]
        public bool Initialized { get; set; }

        private bool _IsFake;
        /// <summary>
        /// A placeholder row (shown in an empty tab). It is put in the Fake mode, so InitializeData
        /// gives it no GUIData and no modules.
        /// </summary>
        [XmlIgnore]
        public bool IsFake
        {
            get
            {
                return _IsFake;
            }
            set
            {
                _IsFake = value;
                if (value && this is Settings_item item)
                    item.Mode = TradeMode.Fake;
            }
        }

        [XmlIgnore]
        public bool IsNotFake => !IsFake;

        /// <summary>
        /// Colour of the marker triangle drawn in the grid.
        /// </summary>
        [XmlIgnore]
        public Color MColor
        {
            get
            {
                switch (Marker)
                {
                    case MarkerColor.Red: return Color.Red;
                    case MarkerColor.Blue: return Color.Blue;
                    case MarkerColor.Green: return Color.Green;
                    case MarkerColor.Yellow: return Color.Gold;
                    case MarkerColor.Purple: return Color.Purple;
                    case MarkerColor.Cyan: return Color.Cyan;
                    case MarkerColor.Pink: return Color.HotPink;
                    default: return Color.Transparent;
                }
            }
        }

        /// <summary>
        /// IDataErrorInfo of the item (Settings_item declares the interface): the messages of the
        /// validation attributes ([Range] …) its properties break, for the bound editors.
        /// </summary>
        [XmlIgnore]
        public string Error
        {
            get
            {
                var results = new List<ValidationResult>();
                Validator.TryValidateObject(this, new ValidationContext(this), results, true);
                return string.Join(Environment.NewLine, results.Select(a => a.ErrorMessage));
            }
        }

        public string this[string columnName]
        {
            get
            {
                var property = GetType().GetProperty(columnName);
                if (property == null)
                    return string.Empty;
                var results = new List<ValidationResult>();
                Validator.TryValidateProperty(property.GetValue(this), new ValidationContext(this) { MemberName = columnName }, results);
                return string.Join(Environment.NewLine, results.Select(a => a.ErrorMessage));
            }
        }
    }
}
