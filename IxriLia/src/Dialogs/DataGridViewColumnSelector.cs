/*
 * Shows a popup of check boxes, one per grid column, when the user right-clicks a column header,
 * and changes column visibility as boxes are toggled. Without groups a plain CheckedListBox is
 * used; with groups a checked ListView lists the columns under group headings. The list is rebuilt
 * from the grid on each right-click, so item positions match column indexes, which the shared
 * ItemCheck handler relies on. The class also saves and restores column order, width and
 * visibility, either as comma-separated strings keyed by column index or as ColumnConfig arrays
 * keyed by DataPropertyName and ordered by display position.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.Linq;
using System.Drawing;
using System.Xml.Serialization;
using IxriLia.Dialogs.Helpers;

namespace IxriLia.Dialogs
{
    internal sealed class DataGridViewColumnSelector : IDisposable
    {
        private DataGridView mDataGridView;
        private CheckedListBox mCheckedListBox;
        private ToolStripDropDown mPopup;
        private ToolStripControlHost mControlHost;
        public DataGridView DataGridView
        {
            get { return mDataGridView; }

            // Moves the MouseDown subscription from the old grid to the new one, so only the
            // current grid opens the popup.
            set
            {
                if (mDataGridView != null)
                {
                    mDataGridView.MouseDown -= mDataGridView_MouseDown;
                }
                mDataGridView = value;
                if (mDataGridView != null)
                {
                    mDataGridView.MouseDown += mDataGridView_MouseDown;
                }
            }
        }

        public DataGridViewColumnSelector()
            : this(null)
        {
        }
        private ColumnConfig[] DefaultColumnsState;
        private ColumnSelectorGroup[] Groups;
        private ListView mListView;
        /// <summary>
        /// Width given to the single ListView column, which sets each item's slot in SmallIcon
        /// view; 100 unless the grouped constructor computes it.
        /// </summary>
        private int ColumnWidth = 100;
        public bool ShowGroups { get; }
        public DataGridViewColumnSelector(DataGridView dgv)
        {
            DataGridView = dgv;
            ShowGroups = false;
            InitializeMenu();
        }
        /// <summary>
        /// Needs a non-null grid and group array, because it snapshots the grid's current layout as
        /// the default config and iterates the groups. Columns is the number of slots the popup
        /// width is split into.
        /// </summary>
        public DataGridViewColumnSelector(DataGridView dgv, ColumnSelectorGroup[] grp, int Columns, Size Size)
        {
            DataGridView = dgv;          
            Groups = grp;
            ShowGroups = true;
            DefaultColumnsState = GetColumnConfig();

            if (Size.Width > 0 && Columns > 1)
            {
                // Splits the width into equal slots with 5-pixel gaps, computed in decimal and
                // then floored: Size.Width 400 and Columns 3 give floor((400 - 5 - 10) / 3) + 5 =
                // 128 + 5 = 133.
                ColumnWidth = (int)Math.Floor((Size.Width - 5M - (Columns - 1) * 5) / Columns) + 5;
            }
            else
            {
                ColumnWidth = Size.Width > 0 ? Size.Width: 100;
            }

            mListView = new ListView()
            {
                CheckBoxes = true,
                View = View.SmallIcon,
                BorderStyle = BorderStyle.None,
                Alignment = ListViewAlignment.Top,
                AutoArrange = true,
                LabelWrap = false,
                MultiSelect = false,
                ShowGroups = true,
                Scrollable = true, // Mono lays the groups out in fewer columns than .NET, so the later ones need scrolling
                Size = Size
            };

            mListView.Columns.Add(new ColumnHeader());

            // Clears any selection at once, so clicking an item only toggles its check box and
            // never leaves it highlighted.
            mListView.ItemSelectionChanged += (s, e) =>
            {
                e.Item.Selected = false;
            };

            foreach (ColumnSelectorGroup c in Groups)
            {
                // Groups are added in array order, so ListView group i matches Groups[i] when
                // items are assigned later.
                mListView.Groups.Add(new ListViewGroup(c.Name, HorizontalAlignment.Left));
            }

            // Must run after mListView is created and ShowGroups is set, because it picks the
            // hosted control from ShowGroups and subscribes to mListView.
            InitializeMenu();
        }

        /// <summary>
        /// Wraps the chosen list control in a ToolStripControlHost inside a drop-down so it can be
        /// shown as a popup; both list controls share one ItemCheck handler.
        /// </summary>
        private void InitializeMenu()
        {
            if(!ShowGroups)
            { 
                mCheckedListBox = new CheckedListBox() { CheckOnClick = true };
                mCheckedListBox.ItemCheck += mCheckedListBox_ItemCheck;
                mControlHost = new ToolStripControlHost(mCheckedListBox)
                {
                    Padding = Padding.Empty,
                    Margin = Padding.Empty,
                    AutoSize = false
                };
            }
            else
            {
                mListView.ItemCheck += mCheckedListBox_ItemCheck;
                mControlHost = new ToolStripControlHost(mListView)
                {
                    Padding = Padding.Empty,
                    Margin = new Padding(5),
                    AutoSize = false
                };
                FormHelper.SetDoubleBuffered(mListView);
            }

            mPopup = new ToolStripDropDown();
            mPopup.Padding = Padding.Empty;
            mPopup.Items.Add(mControlHost);
        }

        private void mDataGridView_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a right-click on a column header opens the popup; clicks on cells or anywhere
            // else are ignored.
            if (e.Button == MouseButtons.Right && mDataGridView.HitTest(e.X, e.Y).Type == DataGridViewHitTestType.ColumnHeader)
            {
                if (ShowGroups)
                {
                    
                    mListView.Items.Clear();
                    foreach (DataGridViewColumn column in mDataGridView.Columns)
                    {
                        
                        ListViewItem item = new ListViewItem(column.HeaderText) { Checked = column.Visible };
                        // The group count check keeps index i valid in mListView.Groups.
                        if (ShowGroups && Groups != null && Groups.Length > 0 && mListView.Groups.Count >= Groups.Length)
                        {
                            
                            for(int i = 0; i < Groups.Length; i++)
                            {
                                // Matches on the column's collection Index, not its display
                                // position. The first group that lists the column wins, and a
                                // column in no group is added without a group.
                                if(Groups[i].Columns.Contains(column.Index))
                                {
                                    item.Group = mListView.Groups[i];
                                    break;
                                }
                               
                            }
                        }
                        
                        mListView.Items.Add(item);
                    }
                    mListView.Columns[0].Width = ColumnWidth;
                }
                else
                { 
                    mCheckedListBox.Items.Clear();
                    foreach (DataGridViewColumn column in mDataGridView.Columns)
                    {
                        mCheckedListBox.Items.Add(column.HeaderText, column.Visible);
                    }
                }

                mPopup.Show(mDataGridView.PointToScreen(e.Location));
                if (!ShowGroups)
                {
                    // Resized to PreferredSize after Show so the box fits the freshly added items.
                    mCheckedListBox.Size = mCheckedListBox.PreferredSize;
                }
            }
        }

        /// <summary>
        /// e.Index is the item's position, which equals the column's collection index because items
        /// are added in Columns order. Unchecking is reverted when only one column is visible, so
        /// the grid always keeps at least one visible column.
        /// </summary>
        private void mCheckedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (mDataGridView.Columns.GetColumnCount(DataGridViewElementStates.Visible) == 1 && e.NewValue == CheckState.Unchecked)
            {
                e.NewValue = CheckState.Checked;
            }
            else
            {
                mDataGridView.Columns[e.Index].Visible = (e.NewValue == CheckState.Checked);
            }
        }

        /// <summary>
        /// Each entry is "DisplayIndex,Width,Visible,Index", for example "2,150,True,0" for the
        /// first column shown third. RestoreColumnState(StringCollection) parses this format.
        /// </summary>
        public StringCollection GetColumnState()
        {
            StringCollection ColumnsState = new StringCollection();

            int index = 0;
            foreach (DataGridViewColumn column in mDataGridView.Columns)
            {
                ColumnsState.Add(string.Format("{0},{1},{2},{3}",
                    column.DisplayIndex,
                    column.Width,
                    column.Visible,
                    index++));
            }
            return ColumnsState;
        }

        /// <summary>
        /// Orders the configs by DisplayIndex, so an entry's array position is its display
        /// position, which RestoreColumnState(ColumnConfig[]) reads back with Array.IndexOf.
        /// </summary>
        public ColumnConfig[] GetColumnConfig()
        {
            List<Tuple<ColumnConfig, int>> list = new List<Tuple<ColumnConfig, int>>();
            foreach (DataGridViewColumn column in mDataGridView.Columns)
            {
                ColumnConfig columns = new ColumnConfig(column.DataPropertyName, column.Width, column.Visible);
                list.Add(new Tuple<ColumnConfig, int>(columns, column.DisplayIndex));
            }

            return list.OrderBy(a => a.Item2).Select(a => a.Item1).ToArray();
        }

        /// <summary>
        /// Returns the layout captured by the grouped constructor; it is null when the
        /// single-argument constructor was used.
        /// </summary>
        public ColumnConfig[] GetColumnDefaultConfig()
        {
            return DefaultColumnsState;
        }

        /// <summary>
        /// Leaves the grid unchanged when the state is null, when it has a different number of
        /// entries from the grid's columns, or when any entry lacks exactly four fields.
        /// </summary>
        public void RestoreColumnState(StringCollection ColumnsState)
        {
            if (ColumnsState == null)
            {
                return;
            }

            if (ColumnsState.Count != mDataGridView.Columns.Count)
            {
                return;
            }

            string[] str = new string[ColumnsState.Count];
            ColumnsState.CopyTo(str, 0);

            IEnumerable<string[]> state = str.Select(a => a.Split(','));

            if (!state.All(a => a.Length == 4))
            {
                return;
            }

            var toRestore = state
                .Select(a => new { Index = ToInt(a[3]), DisplayIndex = ToInt(a[0]), Width = ToInt(a[1]), Visible = ToBool(a[2]) })
                .OrderBy(a => a.DisplayIndex);


            // Applying entries in ascending DisplayIndex means later moves do not shift the
            // columns already placed at lower positions.
            foreach (var item in toRestore)
            {
                mDataGridView.Columns[item.Index].DisplayIndex = item.DisplayIndex;
                // A width of 0, which ToInt also returns for empty or unparsable text, keeps the
                // current width.
                if (item.Width != 0)
                {
                    mDataGridView.Columns[item.Index].Width = item.Width;
                }
                mDataGridView.Columns[item.Index].Visible = item.Visible;
            }
        }
        /// <summary>
        /// An empty array falls back to the default snapshot when one exists. Every column is
        /// hidden first, so columns whose DataPropertyName has no config stay hidden.
        /// </summary>
        public void RestoreColumnState(ColumnConfig[] ColumnsState)
        {
            if (ColumnsState == null)
            {
                return;
            }
            if (ColumnsState.Length == 0 && DefaultColumnsState != null)
            {
                ColumnsState = DefaultColumnsState;
            }

            foreach (DataGridViewColumn item in mDataGridView.Columns)
            {
                item.Visible = false;
            }

            int hiddenCols = 0;
            int index = 0;

            foreach (DataGridViewColumn column in mDataGridView.Columns)
            {

                ColumnConfig config = ColumnsState.FirstOrDefault(a => a.PropertyName == column.DataPropertyName);
                if (config != null)
                { 
                    // The target position is the config's array position plus the unmatched
                    // columns seen so far, capped at the last index: with 4 columns, a config at
                    // position 2 after one unmatched column gives min(3, 3) = 3. If names repeat,
                    // the first matching config is used.
                    column.DisplayIndex = Math.Min(mDataGridView.Columns.Count - 1, Array.IndexOf(ColumnsState, config) + hiddenCols);
                    column.Width = config.Width;
                    column.Visible = config.Visible;
                }
                else
                {
                    // An unmatched column is placed at its own collection index and counted in
                    // hiddenCols.
                    column.DisplayIndex = index;
                    hiddenCols++;                    
                }

                index++;
            }
        }

        /// <summary>
        /// Empty or unparsable text gives 0, since TryParse sets 0 on failure.
        /// </summary>
        private int ToInt(string str)
        {
            if(str == string.Empty)
            {
                return 0;
            }
            int i;
            int.TryParse(str, out i);
            return i;
        }
        /// <summary>
        /// Empty text means visible; unparsable text gives false, since TryParse sets false on
        /// failure.
        /// </summary>
        private bool ToBool(string str)
        {
            if (str == string.Empty)
            {
                return true;
            }
            bool i;
            bool.TryParse(str, out i);
            return i;
        }

        /// <summary>
        /// Disposes only the controls this class created; the grid is left to its owner.
        /// </summary>
        public void Dispose()
        {
            if (mCheckedListBox != null)
            {
                mCheckedListBox.Dispose();
            }

            if (mListView != null)
            {
                mListView.Dispose();
            }

            if (mPopup != null)
            {
                mPopup.Dispose();
            }

            if (mControlHost != null)
            {
                mControlHost.Dispose();
            }
        }
    }

    /// <summary>
    /// Names a heading in the grouped popup and lists the collection indexes of the grid columns
    /// shown under it.
    /// </summary>
    public struct ColumnSelectorGroup
    {
        public string Name { get; }
        public int[] Columns { get; }

        public ColumnSelectorGroup(string Name, params int[] Columns)
        {
            this.Name = Name;
            this.Columns = Columns;

        }
    }


    /// <summary>
    /// Saved layout of one column, keyed by DataPropertyName; the XmlAttribute names set how it
    /// appears when serialized to XML.
    /// </summary>
    [Serializable]
    public class ColumnConfig
    {
        [XmlAttribute("name")]
        public string PropertyName { get; set; }
        [XmlAttribute("width")]
        public int Width { get; set; }
        [XmlAttribute("visible")]
        public bool Visible { get; set; }

        /// <summary>
        /// The parameterless constructor lets XmlSerializer create instances, and attributes
        /// missing from the XML keep these defaults: visible, width 100.
        /// </summary>
        public ColumnConfig()
        {
            PropertyName = string.Empty;
            Width = 100;
            Visible = true;
        }
        public ColumnConfig(string PropertyName, int Width, bool Visible)
        {
            this.PropertyName = PropertyName;
            this.Width = Width;
            this.Visible = Visible;
        }
    }


}
