/*
 * Edits a list of custom trading strategies in a window with a bound grid of strategies on the
 * left and a condition tree on the right. The grid, the name box and every handler reach the
 * current strategy through one BindingSource. Each change of its position rebuilds the tree from
 * that strategy's groups, conditions, levels and indicators. Toolbar handlers open modal dialogs
 * over the current config, then rebuild only the affected root branches and reselect the result by
 * its ID. The whole list goes to the helper's Save from the Save button and, if the user agrees,
 * on closing, while Export and Import move single strategies to and from files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IxriLia.Strategy;
using CysaNix;
using CysaNix.Config;
using System.Text.RegularExpressions;
using StrategyInterface;
using IxriLia.Dialogs.Controls;

namespace IxriLia.Dialogs
{
    /// <summary>
    /// The form keeps the strategy list for its lifetime. Every handler reads
    /// CSConfigBSource.Current instead of holding its own reference, so picking another row in the
    /// grid is enough to send all later tree edits to that strategy.
    /// </summary>
    public class StrategyEditor : Form
    {
        /// <summary>
        /// Список пользовательских стратегий.
        /// </summary>
        private BindingList<CustomStrategyConfig> CustomStrategyList;
        /// <summary>
        /// Список картинок для дерева условий.
        /// </summary>
        private ImageList TreeImagesList;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public StrategyEditor(int ConfId)
        {
            // This must run first because it creates CSConfigBSource, the tree and the toolbar
            // buttons used below, and subscribes PositionChanged and the tree events to their
            // handlers.
            InitializeComponent();

            // The list works on the configs returned by the helper. HaveChanges and Save later
            // receive this same list, so unsaved edits live only here until saved.
            CustomStrategyList = new BindingList<CustomStrategyConfig>(CustomStrategyHelper.GetConfigList());
            // This replaces the designer's typeof(CustomStrategyConfig) source with the real list.
            // It binds the grid's Id, Name and UsingIndicatorsText columns and the two-way name
            // box to these configs.
            CSConfigBSource.DataSource = CustomStrategyList;
            // If ConfId matches no strategy, IndexOf(null) gives -1. SingleOrDefault throws if two
            // strategies share the Id.
            CSConfigBSource.Position =
                    CustomStrategyList.IndexOf(CustomStrategyList.SingleOrDefault(a => a.Id == ConfId));

            // The image list must be attached before BuildTree assigns image indexes to the nodes.
            SetTreeImagesList();
            // BuildTree is called directly because the tree is otherwise filled only from
            // PositionChanged, and that event may not fire when the requested position equals the
            // one the source already had.
            BuildTree();
            // Expanding after the build shows every group and condition at once. Later branch
            // rebuilds expand only the rebuilt root itself.
            ConditionsTreeView.ExpandAll();
        }

        /// <summary>
        /// Событие закрытия формы.
        /// </summary>
        private void StrategyEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The prompt appears only when the helper reports differences. Cancel keeps the form
            // open, No closes it and discards the edits, and Yes saves the whole list before
            // closing.
            if (CustomStrategyHelper.HaveChanges(CustomStrategyList.ToArray()))
            {
                // The form is passed as owner so the question stays on top of this window, which
                // dialogs elsewhere in the class treat as possibly TopMost.
                DialogResult res = MessageBox.Show(this, "Сохранить изменения перед выходом?", "Сохранение изменений", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
                if (res == DialogResult.Cancel)
                {
                    // Setting Cancel on the event args is what stops the close. Nothing is saved
                    // in that case and all edits remain in the list.
                    e.Cancel = true;
                }
                else if (res == DialogResult.Yes)
                {
                    // Save receives a fresh List copy of the binding list, so strategies added,
                    // imported or deleted in this session are all reflected in what is saved.
                    CustomStrategyHelper.Save(CustomStrategyList.ToList());
                }
            }
        }

        /// <summary>
        /// Событие смены выбранной стратегии.
        /// </summary>
        private void CSConfigBSource_PositionChanged(object sender, EventArgs e)
        {
            // The whole tree is rebuilt for the newly current strategy. The buttons that depend on
            // the selection are disabled because nothing is selected in the new tree yet.
            BuildTree();
            // These buttons act on a selected node. A node of the previous strategy may have been
            // selected, so they are switched off until AfterSelect enables the right ones again.
            AddGroupToolStripButton.Enabled = false;
            AddConditionToolStripButton.Enabled = false;
            AddConditionC2ToolStripButton.Enabled = false;
            AddConditionCLToolStripButton.Enabled = false;
            AddConditionGLToolStripButton.Enabled = false;
            DeleteToolStripButton.Enabled = false;
            EditToolStripButton.Enabled = false;
            // The description belonged to the old selection, so it is emptied along with the
            // buttons.
            DescriptionTextBox.Text = string.Empty;

            // The rebuilt tree is fully expanded, the same as when the form opens.
            ConditionsTreeView.ExpandAll();
        }

        /// <summary>
        /// Формирует список картинок для дерева условий.
        /// </summary>
        private void SetTreeImagesList()
        {
            // The order of the Add calls defines the indexes used in BuildTree, BuildBranch and
            // BuildLevelsBranch. The comments below record each position. New images must be
            // appended at the end.
            TreeImagesList = new ImageList();

            //0
            TreeImagesList.Images.Add(Properties.Resources.chart_line_16);
            //1
            TreeImagesList.Images.Add(Properties.Resources.up_icon_16);
            //2
            TreeImagesList.Images.Add(Properties.Resources.down_icon_16);
            //3
            TreeImagesList.Images.Add(Properties.Resources.down_icon_blue_16);
            //4
            TreeImagesList.Images.Add(Properties.Resources.up_icon_blue_16);
            //5
            TreeImagesList.Images.Add(Properties.Resources.folder_16);
            //6
            TreeImagesList.Images.Add(Properties.Resources.chart_line_cross_2_16);
            //7
            TreeImagesList.Images.Add(Properties.Resources.clock_16);
            //8
            TreeImagesList.Images.Add(Properties.Resources.chart_label_16);
            //9
            TreeImagesList.Images.Add(Properties.Resources.chart_level_16);
            //10
            TreeImagesList.Images.Add(Properties.Resources.chart_cross_level_16);
            //11
            TreeImagesList.Images.Add(Properties.Resources.chart_curve_16);
            //12
            TreeImagesList.Images.Add(Properties.Resources.chart_line2_16);
            //13
            TreeImagesList.Images.Add(Properties.Resources.grid_levels_16);
            //14
            TreeImagesList.Images.Add(Properties.Resources.chart_cross_gridlevel_16);

            // Назначаем картинки дереву
            ConditionsTreeView.ImageList = TreeImagesList;
        }

        /// <summary>
        /// Формирует дерево условий стратегии.
        /// </summary>
        private void BuildTree()
        {
            // Current is null when the list is empty or no row is selected. In that case the tree
            // is just emptied.
            CustomStrategyConfig Conf = CSConfigBSource.Position < 0 ? null : ((CustomStrategyConfig)CSConfigBSource.Current);
            // Conf is the object stored in the list, not a copy made here. Every node built below
            // carries references into it as tags, so edits made through those tags change the
            // strategy itself.
            if (Conf != null)
            {
                // BeginUpdate/EndUpdate stop the tree from repainting on every node added while
                // the whole tree is replaced.
                ConditionsTreeView.BeginUpdate();
                // Clearing first drops every node of the previous strategy, including the selected
                // one, so no tag pointing into another config stays in the tree.
                ConditionsTreeView.Nodes.Clear();

                // The roots are collected first and added in one AddRange call. The four signal
                // roots come in array order, with Levels and Indicators last.
                List<TreeNode> nd = new List<TreeNode>();
                // The order of this array sets the order of the root nodes. Each root's Name
                // "TreeNode_" + SignalType is the key RebuildBranch and the click handlers use to
                // find it, so names and enum member names must stay in step.
                SignalType[] arr = new SignalType[] { SignalType.OpenLong, SignalType.OpenShort, SignalType.CloseLong, SignalType.CloseShort };
                // Each pass adds exactly one root. A SignalType value not covered by the switch
                // would add nothing.
                foreach (SignalType Signal in arr)
                {
                    switch (Signal)
                    {
                        case SignalType.OpenLong:
                            // The constructor takes text, image index, selected image index and
                            // children. Passing the same index twice keeps the icon from changing
                            // when the node is selected. Index 1 is the up arrow from
                            // SetTreeImagesList.
                            nd.Add(new TreeNode("Лонг", 1, 1, BuildBranch(SignalType.OpenLong, Conf, Conf.OpenLong))
                            {
                                Tag = SignalType.OpenLong,
                                Name = "TreeNode_OpenLong"
                            });
                            break;
                        case SignalType.OpenShort:
                            // Short uses index 2, the down arrow. The two close roots below use
                            // the blue variants at 4 and 3.
                            nd.Add(new TreeNode("Шорт", 2, 2, BuildBranch(SignalType.OpenShort, Conf, Conf.OpenShort))
                            {
                                Tag = SignalType.OpenShort,
                                Name = "TreeNode_OpenShort"
                            });
                            break;
                        case SignalType.CloseLong:
                            nd.Add(new TreeNode("Закрыть лонг", 3, 3, BuildBranch(SignalType.CloseLong, Conf, Conf.CloseLong))
                            {
                                Tag = SignalType.CloseLong,
                                Name = "TreeNode_CloseLong"
                            });
                            break;
                        case SignalType.CloseShort:
                            nd.Add(new TreeNode("Закрыть шорт", 4, 4, BuildBranch(SignalType.CloseShort, Conf, Conf.CloseShort))
                            {
                                Tag = SignalType.CloseShort,
                                Name = "TreeNode_CloseShort"
                            });
                            break;
                    }
                }
                // The Levels and Indicators roots carry no SignalType tag. RebuildBranch
                // identifies them only by these exact names.
                nd.Add(new TreeNode("Уровни", 8, 8, BuildLevelsBranch(Conf)) { Name = "TreeNode_Levels" });
                // The Indicators root uses image 11. Like Levels it has no tag, so selecting it
                // lands in the last branch of AfterSelect and disables every item action.
                nd.Add(new TreeNode("Индикаторы", 11, 11, BuildIndicatorsBranch(Conf)) { Name = "TreeNode_Indicators" });

                // Adding inside the BeginUpdate block means the tree repaints once, at EndUpdate,
                // instead of once per root.
                ConditionsTreeView.Nodes.AddRange(nd.ToArray());
                ConditionsTreeView.EndUpdate();
                // Right after a rebuild no item is selected, so the item actions are turned off
                // until the user picks a node.
                AddGroupToolStripButton.Enabled = false;
                AddConditionToolStripButton.Enabled = false;
                AddConditionC2ToolStripButton.Enabled = false;
                AddConditionTimeToolStripButton.Enabled = false;
                DeleteToolStripButton.Enabled = false;
                EditToolStripButton.Enabled = false;
            }
            else
            {
                // With no current strategy the tree is emptied inside an update block. The buttons
                // keep whatever state they had.
                ConditionsTreeView.BeginUpdate();
                ConditionsTreeView.Nodes.Clear();
                ConditionsTreeView.EndUpdate();
            }
        }

        /// <summary>
        /// Перестраивает выбранную ветку.
        /// </summary>
        private void RebuildBranch(string NodeName)
        {
            // Unlike BuildTree, Position is not checked here. Current is null when the list is
            // empty, and then nothing happens.
            CustomStrategyConfig Conf = ((CustomStrategyConfig)CSConfigBSource.Current);
            if (Conf != null)
            {
                // Only root nodes are searched (searchAllChildren is false). SingleOrDefault
                // throws if two roots share a name.
                TreeNode tn_branch = ConditionsTreeView.Nodes.Find(NodeName, false).SingleOrDefault();
                // When no root has the given name, the method ends without touching the tree.
                if (tn_branch != null)
                {
                    // cs stays null for a name that matches neither a signal root nor Levels nor
                    // Indicators, and the check below then skips the rebuild.
                    TreeNode[] cs = null;

                    // Signal roots are recognised by their tag. The Levels and Indicators roots
                    // fall through to the name checks. An unknown name leaves cs null and the
                    // branch untouched.
                    if (tn_branch.Tag is SignalType)
                    {
                        // Each case passes the condition list that belongs to the tag's signal, so
                        // a rebuilt branch always shows the conditions of its own signal.
                        switch ((SignalType)tn_branch.Tag)
                        {
                            case SignalType.OpenLong:
                                cs = BuildBranch(SignalType.OpenLong, Conf, Conf.OpenLong);
                                break;
                            case SignalType.OpenShort:
                                cs = BuildBranch(SignalType.OpenShort, Conf, Conf.OpenShort);
                                break;
                            case SignalType.CloseLong:
                                cs = BuildBranch(SignalType.CloseLong, Conf, Conf.CloseLong);
                                break;
                            case SignalType.CloseShort:
                                cs = BuildBranch(SignalType.CloseShort, Conf, Conf.CloseShort);
                                break;
                        }
                    }
                    else if (NodeName == "TreeNode_Levels") cs = BuildLevelsBranch(Conf);
                    else if (NodeName == "TreeNode_Indicators") cs = BuildIndicatorsBranch(Conf);

                    if (cs != null)
                    {
                        ConditionsTreeView.BeginUpdate();
                        // The children are replaced wholesale, so any previous selection inside
                        // this branch is lost. Callers reselect the edited item with the
                        // Find*TreeNode helpers afterwards.
                        tn_branch.Nodes.Clear();
                        tn_branch.Nodes.AddRange(cs);
                        // Expand opens only the root. The group nodes inside the branch are new
                        // objects and start collapsed.
                        tn_branch.Expand();
                        ConditionsTreeView.EndUpdate();
                    }
                }
            }
        }

        /// <summary>
        /// Формирует ветку выбранного сигнала.
        /// </summary>
        /// <param name="Signal"></param>
        /// <param name="Conf"></param>
        /// <param name="Conditions"></param>
        private TreeNode[] BuildBranch(SignalType Signal, CustomStrategyConfig Conf, List<ConditionID> Conditions)
        {
            // The result holds the group nodes first and then the ungrouped conditions. BuildTree
            // and RebuildBranch place this array directly under the signal root.
            List<TreeNode> nd = new List<TreeNode>();
            // Only groups whose Signal equals this branch's signal become nodes here. Groups of
            // other signals appear in their own branches.
            foreach (ConditionGroup Grp in Conf.Groups)
            {
                if (Signal == Grp.Signal)
                {
                    List<TreeNode> nds = new List<TreeNode>();
                    // ToList takes a snapshot of the group's conditions before the nodes are
                    // built. Conditions keep their order from the list, and groups keep their
                    // order from Conf.Groups.
                    foreach (ConditionID ci in Conditions.Where(a => a.Group_ID == Grp.ID).ToList())
                    {
                        // Image 0 is kept for condition types with no own icon, such as indicator
                        // conditions.
                        int img = 0;
                        // The node text starts as the stored tree name and is changed only for
                        // level-based conditions below.
                        String ndName = ci.TreeNodeName;

                        if (ci.CondType == ConditionType.cross) img = 6;
                        else if (ci.CondType == ConditionType.datetime) img = 7;
                        else if (ci.CondType == ConditionType.crosslevel || ci.CondType == ConditionType.gridlevels)
                        {
                            // These image indexes refer to positions in SetTreeImagesList: 6 is
                            // cross, 7 is time, 10 is level, 14 is grid, and 0 is any other
                            // condition. Adding or reordering images there shifts all of them.
                            img = ci.CondType == ConditionType.crosslevel ? 10 : 14;
                            // Level-based condition names embed a placeholder {LEVEL_ID:n}. It is
                            // swapped for the level's current name so renaming a level shows up
                            // after a rebuild. Only the first placeholder is resolved. If no level
                            // has that ID, the placeholder text stays visible.
                            Regex rx = new Regex(@"\{LEVEL_ID:(\d+)\}");
                            // Matching runs on the stored name, so the result does not depend on
                            // an earlier substitution.
                            Match mt = rx.Match(ci.TreeNodeName);
                            if (mt.Success)
                            {
                                // The regex allows only digits, but a run longer than an int can
                                // hold would make Convert.ToInt32 throw an overflow exception.
                                int id = Convert.ToInt32(mt.Groups[1].Value);
                                // SingleOrDefault throws if two levels share an ID, so level IDs
                                // must be unique within a strategy.
                                LevelID lvl = Conf.Levels.SingleOrDefault(a => a.ID == id);
                                // Replace swaps every occurrence of the matched text, so the same
                                // placeholder used twice is resolved in both places, while a
                                // second, different placeholder is not. For example, "Close above
                                // {LEVEL_ID:3}" with level 3 named "Support" becomes "Close above
                                // Support".
                                if (lvl != null) ndName = ndName.Replace(mt.Value, lvl.Name);
                            }
                        }

                        // The condition object itself is the tag. The Find helpers, AfterSelect
                        // and the Edit, Delete and OnOff handlers rely on this to get from a node
                        // back to its condition.
                        TreeNode condNode = new TreeNode(ndName, img, img) { Tag = ci };
                        // Disabled conditions get their gray, struck-through style before the node
                        // is placed in the tree.
                        OnOffTreeNode(condNode, ci.Enabled);
                        nds.Add(condNode);
                    }
                    // Image 5 is the folder icon. A group with no conditions still gets a node,
                    // with an empty child array.
                    nd.Add(new TreeNode(Grp.Name, 5, 5, nds.ToArray()) { Tag = Grp });
                }
            }

            // This second pass adds ungrouped conditions directly under the signal node, after all
            // group nodes. A condition counts as ungrouped when no group of this signal has its
            // Group_ID, which includes Group_ID 0 and IDs of deleted or foreign groups.
            foreach (ConditionID Cnd in Conditions)
            {
                // Both the ID and the signal must match. A condition that points at a group of
                // another signal is therefore listed here as ungrouped rather than hidden.
                if (!Conf.Groups.Exists(a => a.ID == Cnd.Group_ID && a.Signal == Signal))
                {
                    int img = 0;
                    String ndName = Cnd.TreeNodeName;
                    if (Cnd.CondType == ConditionType.cross) img = 6;
                    else if (Cnd.CondType == ConditionType.datetime) img = 7;
                    else if (Cnd.CondType == ConditionType.crosslevel || Cnd.CondType == ConditionType.gridlevels)
                    {
                        img = Cnd.CondType == ConditionType.crosslevel ? 10 : 14;
                        // This is the same placeholder substitution as in the grouped pass. Change
                        // both passes together so that node texts stay the same wherever a
                        // condition is shown.
                        Regex rx = new Regex(@"\{LEVEL_ID:(\d+)\}");
                        Match mt = rx.Match(Cnd.TreeNodeName);
                        if (mt.Success)
                        {
                            int id = Convert.ToInt32(mt.Groups[1].Value);
                            LevelID lvl = Conf.Levels.SingleOrDefault(a => a.ID == id);
                            if (lvl != null) ndName = ndName.Replace(mt.Value, lvl.Name);
                        }
                    }

                    TreeNode condNode = new TreeNode(ndName, img, img) { Tag = Cnd };
                    OnOffTreeNode(condNode, Cnd.Enabled);
                    // Ungrouped nodes go into the result after all group nodes, in the order they
                    // have in Conditions.
                    nd.Add(condNode);
                }
            }
            // The array is empty when the signal has no groups and no conditions, and the root
            // then shows no children.
            return nd.ToArray();
        }

        /// <summary>
        /// Формирует ветку уровней.
        /// </summary>
        /// <param name="Conf"></param>
        private TreeNode[] BuildLevelsBranch(CustomStrategyConfig Conf)
        {
            List<TreeNode> nds = new List<TreeNode>();
            // Levels appear in list order. A grid level gets image 13 and any other level type
            // gets image 9.
            foreach (LevelID LvlID in Conf.Levels)
            {
                bool GridLevel = LvlID.LType == LevelType.Grid;
                nds.Add(new TreeNode(LvlID.Name, GridLevel ? 13 : 9, GridLevel ? 13 : 9) { Tag = LvlID });
            }
            return nds.ToArray();
        }

        /// <summary>
        /// Формирует ветку индикаторов.
        /// </summary>
        private TreeNode[] BuildIndicatorsBranch(CustomStrategyConfig Conf)
        {
            List<TreeNode> nds = new List<TreeNode>();
            foreach (CustomIndicatorConfig CI in Conf.Indicators)
            {
                // Each indicator node uses image 12 and carries its config as tag for the Edit,
                // Delete and Find handlers.
                nds.Add(new TreeNode(CI.Name, 12, 12) { Tag = CI });
            }
            return nds.ToArray();
        }


        /// <summary>
        /// Событие смены вкл. элемента дерева.
        /// </summary>
        private void ConditionsTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The description is cleared first, so a node that sets no text here, such as the
            // Levels root, shows nothing.
            DescriptionTextBox.Text = string.Empty;

            // The node's Tag type decides which actions are offered. Signal roots allow only
            // adding. Conditions and groups allow adding, toggling, editing and deleting. Levels
            // and indicators allow only editing and deleting. Plain roots allow nothing.
            if (e.Node.Tag is SignalType)
            {
                AddGroupToolStripButton.Enabled = true;
                AddConditionToolStripButton.Enabled = true;
                AddConditionC2ToolStripButton.Enabled = true;
                AddConditionTimeToolStripButton.Enabled = true;
                AddConditionCLToolStripButton.Enabled = true;
                AddConditionGLToolStripButton.Enabled = true;
                OnOff_ToolStripButton.Enabled = false;
                DeleteToolStripButton.Enabled = false;
                EditToolStripButton.Enabled = false;

                // The root's caption is repeated in the description. A signal with no case here
                // would leave Sgn empty.
                SignalType Signal = (SignalType)e.Node.Tag;
                string Sgn = string.Empty;
                switch (Signal)
                {
                    case SignalType.OpenLong: Sgn = "Лонг"; break;
                    case SignalType.OpenShort: Sgn = "Шорт"; break;
                    case SignalType.CloseLong: Sgn = "Закрыть лонг"; break;
                    case SignalType.CloseShort: Sgn = "Закрыть шорт"; break;
                }
                DescriptionTextBox.Text = string.Format("Корневой элемент для сигналов {0}", Sgn);
            }
            else if (e.Node.Tag is ConditionID)
            {
                // Adding while a condition is selected puts the new condition in that condition's
                // group. See Grp_ID in the Add*_Click handlers.
                AddGroupToolStripButton.Enabled = false;
                AddConditionToolStripButton.Enabled = true;
                AddConditionC2ToolStripButton.Enabled = true;
                AddConditionTimeToolStripButton.Enabled = true;
                AddConditionCLToolStripButton.Enabled = true;
                AddConditionGLToolStripButton.Enabled = true;
                OnOff_ToolStripButton.Enabled = true;
                DeleteToolStripButton.Enabled = true;
                EditToolStripButton.Enabled = true;

                ConditionID Cond = (ConditionID)e.Node.Tag;
                // The on/off picture shows the condition's current Enabled flag.
                // OnOff_ToolStripButton_Click flips the flag and this picture together.
                OnOff_ToolStripButton.Image = Cond.Enabled ? Properties.Resources.on_16 : Properties.Resources.off_16;
                // Cond.Condition is read without a null check, so every condition tagged on a node
                // is expected to have its Condition set.
                DescriptionTextBox.Text = Cond.Condition.Description;
            }
            else if (e.Node.Tag is ConditionGroup)
            {
                AddGroupToolStripButton.Enabled = false;
                AddConditionToolStripButton.Enabled = true;
                AddConditionC2ToolStripButton.Enabled = true;
                AddConditionTimeToolStripButton.Enabled = true;
                AddConditionCLToolStripButton.Enabled = true;
                AddConditionGLToolStripButton.Enabled = true;
                OnOff_ToolStripButton.Enabled = true;
                DeleteToolStripButton.Enabled = true;
                EditToolStripButton.Enabled = true;
                DescriptionTextBox.Text = "Группа условий объединенных логическим «И»";

                ConditionGroup Grp = (ConditionGroup)e.Node.Tag;
                // The on/off picture follows the group's own flag, not the flags of the conditions
                // inside it.
                OnOff_ToolStripButton.Image = Grp.Enabled ? Properties.Resources.on_16 : Properties.Resources.off_16;
            }
            else if (e.Node.Tag is LevelID)
            {
                AddGroupToolStripButton.Enabled = false;
                AddConditionToolStripButton.Enabled = false;
                AddConditionC2ToolStripButton.Enabled = false;
                AddConditionTimeToolStripButton.Enabled = false;
                AddConditionCLToolStripButton.Enabled = false;
                AddConditionGLToolStripButton.Enabled = false;
                OnOff_ToolStripButton.Enabled = false;
                DeleteToolStripButton.Enabled = true;
                EditToolStripButton.Enabled = true;

                LevelID Lvl = (LevelID)e.Node.Tag;
                // Single levels and grids get different descriptions. Any LevelType other than
                // Single gets the grid text.
                DescriptionTextBox.Text = (Lvl.LType == LevelType.Single)
                                                ? "Добавляет в стратегию поле для ввода значения уровня"
                                                : "Добавляет в стратегию настраиваемые параметры сетки уровней";
            }
            else if (e.Node.Tag is CustomIndicatorConfig)
            {
                AddGroupToolStripButton.Enabled = false;
                AddConditionToolStripButton.Enabled = false;
                AddConditionC2ToolStripButton.Enabled = false;
                AddConditionTimeToolStripButton.Enabled = false;
                AddConditionCLToolStripButton.Enabled = false;
                AddConditionGLToolStripButton.Enabled = false;
                OnOff_ToolStripButton.Enabled = false;
                DeleteToolStripButton.Enabled = true;
                EditToolStripButton.Enabled = true;
                DescriptionTextBox.Text = "Позволяет стратегии использовать нестандартный индикатор с заданным числом линий";
            }
            else
            {
                // The untagged Levels and Indicators roots, and any node with a tag not tested
                // above, end up here with every action disabled.
                AddGroupToolStripButton.Enabled = false;
                AddConditionToolStripButton.Enabled = false;
                AddConditionC2ToolStripButton.Enabled = false;
                AddConditionTimeToolStripButton.Enabled = false;
                AddConditionCLToolStripButton.Enabled = false;
                AddConditionGLToolStripButton.Enabled = false;
                OnOff_ToolStripButton.Enabled = false;
                DeleteToolStripButton.Enabled = false;
                EditToolStripButton.Enabled = false;
            }
        }

        /// <summary>
        /// Удалить элемент.
        /// </summary>
        private void DeleteToolStripButton_Click(object sender, EventArgs e)
        {
            CustomStrategyConfig CurConfig = ((CustomStrategyConfig)CSConfigBSource.Current);
            // Delete uses the selected node, whatever its kind. Signal roots and untagged roots
            // match none of the branches below, so they are never removed.
            if (CurConfig != null && ConditionsTreeView.SelectedNode != null)
            {
                TreeNode tn = ConditionsTreeView.SelectedNode;
                if (tn.Tag is ConditionID)
                {
                    // The signal is taken from the selected node's position in the tree, and
                    // GetListOfConditionID returns the live list for that signal. Removing from it
                    // changes the config directly.
                    SignalType Signal = GetSelectedSignal();
                    List<ConditionID> Conditions = CurConfig.GetListOfConditionID(Signal);
                    if (Conditions != null)
                    {
                        // TreeNodeCollection.Remove removes the node from the collection it
                        // actually sits in. This is why nested condition and group nodes disappear
                        // even though the call goes through the root collection.
                        ConditionsTreeView.Nodes.Remove(tn);
                        Conditions.Remove((ConditionID)tn.Tag);
                    }
                }
                else if (tn.Tag is ConditionGroup)
                {
                    SignalType Signal = GetSelectedSignal();
                    List<ConditionID> Conditions = CurConfig.GetListOfConditionID(Signal);
                    if (Conditions != null)
                    {
                        ConditionGroup Group = (ConditionGroup)tn.Tag;
                        // Deleting a group also deletes every condition of this signal that
                        // belongs to it. Conditions are not moved out of the group.
                        CurConfig.Groups.Remove(Group);
                        ConditionsTreeView.Nodes.Remove(tn);
                        // For example, deleting group 7 removes every condition in this signal's
                        // list whose Group_ID is 7. Conditions of other signals keep their
                        // Group_ID.
                        Conditions.RemoveAll(a => a.Group_ID == Group.ID);
                    }
                }
                else if (tn.Tag is LevelID)
                {
                    LevelID lvl = tn.Tag as LevelID;
                    // A level can be deleted only while no single-level or grid condition in any
                    // signal refers to its ID. Otherwise the user is told why and nothing changes.
                    if (!CurConfig.GetAllCondition()
                                .Any(a => a.CondType == ConditionType.crosslevel && a.CrossLevelParams.LevelId == lvl.ID ||
                                 a.CondType == ConditionType.gridlevels && a.GridLevelsParams.LevelId == lvl.ID))
                    {
                        // Removing by ID rather than by reference also drops any other level in
                        // the list that has the same ID.
                        CurConfig.Levels.RemoveAll(a => a.ID == lvl.ID);
                        ConditionsTreeView.Nodes.Remove(tn);
                    }
                    else
                    {
                        // The wording follows the level's type. The config and the tree stay
                        // unchanged.
                        string msg = lvl.LType == LevelType.Single ? "Невозможно удалить уровень, \nт.к. он используется в условиях." : "Невозможно удалить сетку уровней, \nт.к. она используется в условиях.";
                        MessageBox.Show(this, msg, "Информация", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                else if (tn.Tag is CustomIndicatorConfig)
                {
                    CustomIndicatorConfig CI = tn.Tag as CustomIndicatorConfig;
                    // The lookup is by ID against the config, not by reference to the node's tag.
                    // SingleOrDefault throws if two indicators share an ID.
                    if (CurConfig.Indicators.SingleOrDefault(a => a.ID == CI.ID) != null)
                    {
                        // If conditions use the indicator, RemoveCustomIndicator removes them as
                        // well, after confirmation. All four signal branches are then rebuilt so
                        // that the removed conditions disappear from the tree.
                        if (CurConfig.UsedIndicators.Exists(a => a.IType == IndicatorType.CustomIndicator && a.CustomIndicatorID == CI.ID))
                        {
                            // OK lets the removal go ahead. Cancel leaves the indicator, the
                            // conditions that use it and the tree as they were.
                            if (MessageBox.Show(this, "Индикатор используется в условиях, они также будут удалены.\nПродолжить?", "Подтверждение удаления",
                                MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
                            {
                                // If RemoveCustomIndicator returns false, neither the branches nor
                                // the indicator node change.
                                if (CurConfig.RemoveCustomIndicator(CI.ID))
                                {
                                    // Each signal root is found by the name formed from the enum
                                    // member, for example "TreeNode_OpenLong", which is the same
                                    // name BuildTree gives that root.
                                    RebuildBranch(string.Format("TreeNode_{0}", SignalType.OpenLong));
                                    RebuildBranch(string.Format("TreeNode_{0}", SignalType.OpenShort));
                                    RebuildBranch(string.Format("TreeNode_{0}", SignalType.CloseLong));
                                    RebuildBranch(string.Format("TreeNode_{0}", SignalType.CloseShort));
                                    ConditionsTreeView.Nodes.Remove(tn);
                                }
                            }
                        }
                        else if (CurConfig.RemoveCustomIndicator(CI.ID))
                        {
                            // No condition uses the indicator here, so only its own node has to go
                            // and the signal branches stay as they are.
                            ConditionsTreeView.Nodes.Remove(tn);
                        }
                    }
                    else
                    {
                        // This shows when the tagged indicator's ID is no longer present in the
                        // current config. Nothing is removed.
                        MessageBox.Show(this, "Индикатор не найден.", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                // Raises a change notification for the current item so bound views such as the
                // grid's indicator column refresh.
                CSConfigBSource.ResetCurrentItem();
            }
        }

        /// <summary>
        /// Возвращает сигнал для выбранного узла.
        /// </summary>
        /// <returns></returns>
        private SignalType GetSelectedSignal()
        {
            // SignalType.No is returned when nothing relevant is selected. The Add and Edit
            // handlers treat it as "do nothing".
            SignalType Signal = SignalType.No;
            if (ConditionsTreeView.SelectedNode != null)
            {
                TreeNode tn = ConditionsTreeView.SelectedNode;
                // A group carries its own signal, so no walk up the tree is needed for it.
                if (tn.Tag is ConditionGroup) Signal = ((ConditionGroup)tn.Tag).Signal;
                else if (tn.Tag is ConditionID)
                {
                    // A condition sits either directly under a signal root or under a group under
                    // one, so at most two levels are walked up.
                    if (tn.Parent != null && tn.Parent.Tag is SignalType) Signal = (SignalType)tn.Parent.Tag;
                    else if (tn.Parent.Parent != null && tn.Parent.Parent.Tag is SignalType) Signal = (SignalType)tn.Parent.Parent.Tag;
                }
                else if (tn.Tag is SignalType) Signal = (SignalType)tn.Tag;
            }
            // Example: a condition inside a group under the Short root yields OpenShort through
            // tn.Parent.Parent, because its direct parent is tagged with the group.
            return Signal;
        }

        /// <summary>
        /// Добавить условие.
        /// </summary>
        private void AddConditionToolStripButton_Click(object sender, EventArgs e)
        {
            CustomStrategyConfig CurConfig = ((CustomStrategyConfig)CSConfigBSource.Current);
            SignalType Signal = GetSelectedSignal();
            if (CurConfig != null && Signal != SignalType.No)
            {
                // tn is not null here, because a signal other than No can only come from a
                // selected node.
                TreeNode tn = ConditionsTreeView.SelectedNode;
                // A Grp_ID of 0 means the new condition is not put in a group. This is the case
                // when a signal root is selected.
                int Grp_ID = 0;
                // Selecting a group puts the new condition into that group. Selecting a condition
                // reuses that condition's Group_ID, which may be 0.
                if (tn.Tag is ConditionGroup) Grp_ID = ((ConditionGroup)tn.Tag).ID;
                else if (tn.Tag is ConditionID) Grp_ID = ((ConditionID)tn.Tag).Group_ID;

                // The dialog receives the live config. After OK this form only rebuilds the branch
                // and looks up frm.ResultID, so whatever was added must already be in that config.
                using (StrategyEditorAddCondition frm = new StrategyEditorAddCondition(CurConfig, Signal, Grp_ID))
                {
                    frm.Owner = this;
                    // Copying TopMost keeps the dialog from opening behind this window when this
                    // window is top-most.
                    frm.TopMost = this.TopMost;
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        RebuildBranch(string.Format("TreeNode_{0}", Signal));
                        // After the rebuild, the new condition's node is found by the UID the
                        // dialog reports and selected. This also refreshes the toolbar through
                        // AfterSelect.
                        TreeNode resnode = FindConditionTreeNode(ConditionsTreeView.Nodes, frm.ResultID);
                        if (resnode != null) ConditionsTreeView.SelectedNode = resnode;
                        // ResetCurrentItem makes the bound controls read the strategy again, for
                        // example the indicators column after a condition on a new indicator is
                        // added.
                        CSConfigBSource.ResetCurrentItem();
                    }
                }
            }
        }

        /// <summary>
        /// Добавить универсальное условие.
        /// </summary>
        private void AddConditionC2ToolStripButton_Click(object sender, EventArgs e)
        {
            // The steps match AddConditionToolStripButton_Click. Only the dialog class and its
            // constructor arguments differ.
            CustomStrategyConfig CurConfig = ((CustomStrategyConfig)CSConfigBSource.Current);
            SignalType Signal = GetSelectedSignal();
            if (CurConfig != null && Signal != SignalType.No)
            {
                TreeNode tn = ConditionsTreeView.SelectedNode;
                int Grp_ID = 0;
                if (tn.Tag is ConditionGroup) Grp_ID = ((ConditionGroup)tn.Tag).ID;
                else if (tn.Tag is ConditionID) Grp_ID = ((ConditionID)tn.Tag).Group_ID;

                using (StrategyEditorAddCondition2C frm = new StrategyEditorAddCondition2C(CurConfig, Signal, Grp_ID, null))
                {
                    frm.Owner = this;
                    frm.TopMost = this.TopMost;
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        RebuildBranch(string.Format("TreeNode_{0}", Signal));
                        TreeNode resnode = FindConditionTreeNode(ConditionsTreeView.Nodes, frm.ResultID);
                        if (resnode != null) ConditionsTreeView.SelectedNode = resnode;
                        CSConfigBSource.ResetCurrentItem();
                    }
                }
            }
        }

        /// <summary>
        /// Добавить условие сравнения уровня.
        /// </summary>
        private void AddConditionCLToolStripButton_Click(object sender, EventArgs e)
        {
            CustomStrategyConfig CurConfig = ((CustomStrategyConfig)CSConfigBSource.Current);
            SignalType Signal = GetSelectedSignal();
            if (CurConfig != null && Signal != SignalType.No)
            {
                TreeNode tn = ConditionsTreeView.SelectedNode;
                int Grp_ID = 0;
                if (tn.Tag is ConditionGroup) Grp_ID = ((ConditionGroup)tn.Tag).ID;
                else if (tn.Tag is ConditionID) Grp_ID = ((ConditionID)tn.Tag).Group_ID;

                // The same dialog class serves both level handlers. The only difference is the
                // LevelType argument, Single here and Grid in AddConditionGLToolStripButton_Click.
                using (StrategyEditorAddConditionCL frm = new StrategyEditorAddConditionCL(CurConfig, LevelType.Single, Signal, Grp_ID, null))
                {
                    frm.Owner = this;
                    frm.TopMost = this.TopMost;
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        RebuildBranch(string.Format("TreeNode_{0}", Signal));
                        // Adding a level condition may also create a level, so the Levels branch
                        // is rebuilt too.
                        RebuildBranch("TreeNode_Levels");
                        // The new condition is searched for only after both rebuilds, so the node
                        // found belongs to the final tree.
                        TreeNode resnode = FindConditionTreeNode(ConditionsTreeView.Nodes, frm.ResultID);
                        if (resnode != null) ConditionsTreeView.SelectedNode = resnode;
                        CSConfigBSource.ResetCurrentItem();
                    }
                }
            }
        }

        /// <summary>
        /// Добавить условие сравнения цены с сеткой уровней.
        /// </summary>
        private void AddConditionGLToolStripButton_Click(object sender, EventArgs e)
        {
            CustomStrategyConfig CurConfig = ((CustomStrategyConfig)CSConfigBSource.Current);
            SignalType Signal = GetSelectedSignal();
            if (CurConfig != null && Signal != SignalType.No)
            {
                TreeNode tn = ConditionsTreeView.SelectedNode;
                int Grp_ID = 0;
                if (tn.Tag is ConditionGroup) Grp_ID = ((ConditionGroup)tn.Tag).ID;
                else if (tn.Tag is ConditionID) Grp_ID = ((ConditionID)tn.Tag).Group_ID;

                using (StrategyEditorAddConditionCL frm = new StrategyEditorAddConditionCL(CurConfig, LevelType.Grid, Signal, Grp_ID, null))
                {
                    frm.Owner = this;
                    frm.TopMost = this.TopMost;
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        RebuildBranch(string.Format("TreeNode_{0}", Signal));
                        // The Levels branch is rebuilt here as well, in the same way as for
                        // single-level conditions.
                        RebuildBranch("TreeNode_Levels");
                        TreeNode resnode = FindConditionTreeNode(ConditionsTreeView.Nodes, frm.ResultID);
                        if (resnode != null) ConditionsTreeView.SelectedNode = resnode;
                        CSConfigBSource.ResetCurrentItem();
                    }
                }
            }
        }

        /// <summary>
        /// Добавить интервал.
        /// </summary>
        private void AddConditionTimeToolStripButton1_Click(object sender, EventArgs e)
        {
            // This handler follows the same pattern as the other Add handlers, using the time
            // dialog.
            CustomStrategyConfig CurConfig = ((CustomStrategyConfig)CSConfigBSource.Current);
            SignalType Signal = GetSelectedSignal();
            if (CurConfig != null && Signal != SignalType.No)
            {
                TreeNode tn = ConditionsTreeView.SelectedNode;
                int Grp_ID = 0;
                if (tn.Tag is ConditionGroup) Grp_ID = ((ConditionGroup)tn.Tag).ID;
                else if (tn.Tag is ConditionID) Grp_ID = ((ConditionID)tn.Tag).Group_ID;

                using (StrategyEditorAddTime frm = new StrategyEditorAddTime(CurConfig, Signal, Grp_ID))
                {
                    frm.Owner = this;
                    frm.TopMost = this.TopMost;
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        RebuildBranch(string.Format("TreeNode_{0}", Signal));
                        TreeNode resnode = FindConditionTreeNode(ConditionsTreeView.Nodes, frm.ResultID);
                        if (resnode != null) ConditionsTreeView.SelectedNode = resnode;
                        CSConfigBSource.ResetCurrentItem();
                    }
                }
            }
        }

        /// <summary>
        /// Включить/выключить условие.
        /// </summary>
        private void OnOff_ToolStripButton_Click(object sender, EventArgs e)
        {
            CustomStrategyConfig CurConfig = ((CustomStrategyConfig)CSConfigBSource.Current);
            if (CurConfig != null && ConditionsTreeView.SelectedNode != null)
            {
                TreeNode Node = ConditionsTreeView.SelectedNode;
                SignalType Signal = GetSelectedSignal();
                // Only conditions and groups can be toggled. Any other selected node is ignored.
                if (Node.Tag is ConditionID)
                {
                    ConditionID Cond = Node.Tag as ConditionID;
                    // Only the flag is flipped and the node restyled. The tree is not rebuilt, and
                    // nothing else reacts.
                    Cond.Enabled = !Cond.Enabled;
                    // The node is restyled in place. Its text and position in the branch stay the
                    // same.
                    OnOffTreeNode(Node, Cond.Enabled);
                    OnOff_ToolStripButton.Image = Cond.Enabled ? Properties.Resources.on_16 : Properties.Resources.off_16;
                }
                else if (Node.Tag is ConditionGroup)
                {
                    ConditionGroup Grp = Node.Tag as ConditionGroup;
                    // Turning a group off changes only the group's flag. Its conditions keep their
                    // own flags and their node styles.
                    Grp.Enabled = !Grp.Enabled;
                    OnOffTreeNode(Node, Grp.Enabled);
                    OnOff_ToolStripButton.Image = Grp.Enabled ? Properties.Resources.on_16 : Properties.Resources.off_16;
                }
            }
        }

        /// <summary>
        /// Изменить выглдяд узла в соответствии с его состоянием.
        /// </summary>
        private void OnOffTreeNode(TreeNode Node, bool Enabled)
        {
            if (Enabled)
            {
                // A new Font object is created on every toggle. Disabled items are shown struck
                // through and in gray.
                Node.NodeFont = new Font(ConditionsTreeView.Font, FontStyle.Regular);
                // An enabled node takes back the tree's own color, which undoes the gray set by an
                // earlier disable.
                Node.ForeColor = ConditionsTreeView.ForeColor;
            }
            else
            {
                Node.NodeFont = new Font(ConditionsTreeView.Font, FontStyle.Strikeout);
                // A disabled node is shown in gray with strikeout text.
                Node.ForeColor = Color.Gray;
            }
        }

        /// <summary>
        /// Событие изменения условия.
        /// </summary>
        private void StrategyEditorAddCondition_ConditionChanged(object sender, EventArgs e)
        {
            TreeNode tn = ConditionsTreeView.SelectedNode;
            if (tn.Tag is ConditionID)
            {
                // Only the selected node's text is refreshed, taken straight from TreeNodeName.
                // Level placeholders are not resolved here, unlike in BuildBranch.
                tn.Text = ((ConditionID)tn.Tag).TreeNodeName;
            }
        }

        /// <summary>
        /// Событие двойного клика ЛКМ по узлу дерева условий.
        /// </summary>
        private void ConditionsTreeView_DoubleClick(object sender, EventArgs e)
        {
            // Double-click reuses the Edit action. It does nothing if no node is selected.
            EditToolStripButton_Click(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Редактировать условие.
        /// </summary>
        private void EditToolStripButton_Click(object sender, EventArgs e)
        {
            CustomStrategyConfig CurConfig = ((CustomStrategyConfig)CSConfigBSource.Current);
            if (CurConfig != null && ConditionsTreeView.SelectedNode != null)
            {
                TreeNode tn = ConditionsTreeView.SelectedNode;
                // Signal comes from the node's position in the tree. For levels and indicators it
                // is No and is not used.
                SignalType Signal = GetSelectedSignal();
                if (tn.Tag is ConditionGroup)
                {
                    if (Signal != SignalType.No)
                    {
                        // After OK the signal branch is rebuilt, so the group node reads its name
                        // again from the config.
                        using (StrategyEditorAddGroup frm = new StrategyEditorAddGroup(CurConfig, (ConditionGroup)tn.Tag))
                        {
                            frm.Owner = this;
                            frm.TopMost = this.TopMost;
                            if (frm.ShowDialog() == DialogResult.OK)
                            {
                                RebuildBranch(string.Format("TreeNode_{0}", Signal));
                                // The group is found again by frm.ResultID, because the rebuild
                                // replaced every node of the branch.
                                TreeNode resnode = FindGroupTreeNode(ConditionsTreeView.Nodes, frm.ResultID);
                                if (resnode != null) ConditionsTreeView.SelectedNode = resnode;
                            }
                        }
                    }
                }
                else if (tn.Tag is LevelID)
                {
                    using (StrategyEditorAddLevel frm = new StrategyEditorAddLevel(CurConfig, (LevelID)tn.Tag))
                    {
                        frm.Owner = this;
                        frm.TopMost = this.TopMost;
                        if (frm.ShowDialog() == DialogResult.OK)
                        {
                            // A renamed level changes the resolved placeholder text in conditions
                            // of every signal, so all four signal branches are rebuilt along with
                            // the Levels branch.
                            RebuildBranch(string.Format("TreeNode_{0}", SignalType.OpenLong));
                            RebuildBranch(string.Format("TreeNode_{0}", SignalType.OpenShort));
                            RebuildBranch(string.Format("TreeNode_{0}", SignalType.CloseLong));
                            RebuildBranch(string.Format("TreeNode_{0}", SignalType.CloseShort));
                            RebuildBranch("TreeNode_Levels");
                            // The edited level is reselected by the ID the dialog reports, after
                            // all five rebuilds have finished.
                            TreeNode resnode = FindLevelTreeNode(ConditionsTreeView.Nodes, frm.ResultID);
                            if (resnode != null) ConditionsTreeView.SelectedNode = resnode;
                        }
                    }
                }
                else if (tn.Tag is CustomIndicatorConfig)
                {
                    using (StrategyEditorAddIndicator frm = new StrategyEditorAddIndicator(CurConfig, (CustomIndicatorConfig)tn.Tag))
                    {
                        frm.Owner = this;
                        frm.TopMost = this.TopMost;
                        if (frm.ShowDialog() == DialogResult.OK)
                        {
                            // Editing an indicator can change conditions that use it in any
                            // signal, so all signal branches are rebuilt.
                            RebuildBranch(string.Format("TreeNode_{0}", SignalType.OpenLong));
                            RebuildBranch(string.Format("TreeNode_{0}", SignalType.OpenShort));
                            RebuildBranch(string.Format("TreeNode_{0}", SignalType.CloseLong));
                            RebuildBranch(string.Format("TreeNode_{0}", SignalType.CloseShort));
                            RebuildBranch("TreeNode_Indicators");
                            // The indicator is reselected in the rebuilt Indicators branch by
                            // frm.ResultID.
                            TreeNode resnode = FindIndicatorTreeNode(ConditionsTreeView.Nodes, frm.ResultID);
                            if (resnode != null) ConditionsTreeView.SelectedNode = resnode;
                        }
                    }
                }
                else if (tn.Tag is ConditionID)
                {
                    ConditionID Cond = tn.Tag as ConditionID;
                    // This stays Cancel when the condition type has no editor here or Signal is
                    // No, so nothing is rebuilt in that case.
                    DialogResult frmResult = DialogResult.Cancel;
                    // Each condition type opens its own dialog class. Single-level and grid
                    // conditions share one class and differ only in the LevelType argument.
                    if (Cond.CondType == ConditionType.indicator)
                    {
                        if (Signal != SignalType.No)
                        {
                            using (StrategyEditorAddCondition frm = new StrategyEditorAddCondition(CurConfig, Signal, Cond))
                            {
                                frm.Owner = this;
                                frm.TopMost = this.TopMost;
                                // Only the result is kept. The dialog itself is disposed when the
                                // using block ends.
                                frmResult = frm.ShowDialog();
                            }
                        }
                    }
                    else if (Cond.CondType == ConditionType.cross)
                    {
                        if (Signal != SignalType.No)
                        {
                            using (StrategyEditorAddCondition2C frm = new StrategyEditorAddCondition2C(CurConfig, Signal, Cond))
                            {
                                frm.Owner = this;
                                frm.TopMost = this.TopMost;
                                frmResult = frm.ShowDialog();
                            }
                        }
                    }
                    else if (Cond.CondType == ConditionType.crosslevel)
                    {
                        if (Signal != SignalType.No)
                        {
                            using (StrategyEditorAddConditionCL frm = new StrategyEditorAddConditionCL(CurConfig, LevelType.Single, Signal, Cond))
                            {
                                frm.Owner = this;
                                frm.TopMost = this.TopMost;
                                frmResult = frm.ShowDialog();
                            }
                        }
                    }
                    else if (Cond.CondType == ConditionType.gridlevels)
                    {
                        if (Signal != SignalType.No)
                        {
                            using (StrategyEditorAddConditionCL frm = new StrategyEditorAddConditionCL(CurConfig, LevelType.Grid, Signal, Cond))
                            {
                                frm.Owner = this;
                                frm.TopMost = this.TopMost;
                                frmResult = frm.ShowDialog();
                            }
                        }
                    }
                    else if (Cond.CondType == ConditionType.datetime)
                    {
                        if (Signal != SignalType.No)
                        {
                            using (StrategyEditorAddTime frm = new StrategyEditorAddTime(CurConfig, Signal, Cond))
                            {
                                frm.Owner = this;
                                frm.TopMost = this.TopMost;
                                frmResult = frm.ShowDialog();
                            }
                        }
                    }

                    // Any result other than OK, including the default Cancel, leaves the tree
                    // untouched.
                    if (frmResult == DialogResult.OK)
                    {
                        RebuildBranch(string.Format("TreeNode_{0}", Signal));
                        // Only single-level conditions also rebuild the Levels branch. Grid
                        // conditions rebuild only their signal.
                        if (Cond.CondType == ConditionType.crosslevel)
                            RebuildBranch("TreeNode_Levels");

                        // The node is found again by the condition's UID, because the rebuild
                        // replaced all nodes of the branch.
                        TreeNode resnode = FindConditionTreeNode(ConditionsTreeView.Nodes, Cond.UID);
                        if (resnode != null) ConditionsTreeView.SelectedNode = resnode;
                        CSConfigBSource.ResetCurrentItem();
                    }
                }
            }
        }

        /// <summary>
        /// Ищет в деревеве условий и возвращает ссылку на узел по UID условия.
        /// </summary>
        /// <param name="Nodes"></param>
        /// <param name="Condition_ID"></param>
        /// <returns></returns>
        private TreeNode FindConditionTreeNode(TreeNodeCollection Nodes, int Condition_ID)
        {
            // This is a depth-first search that does not descend into nodes tagged with
            // ConditionID. It returns the first match, or null if none is found.
            foreach (TreeNode tn in Nodes)
            {
                // Condition nodes are leaves, so the recursion stops at them. For example, a
                // search for UID 12 checks the Long root's groups and their conditions before
                // moving on to the Short root.
                if (tn.Tag is ConditionID)
                {
                    if ((tn.Tag as ConditionID).UID == Condition_ID) return tn;
                }
                else
                {
                    TreeNode found = FindConditionTreeNode(tn.Nodes, Condition_ID);
                    if (found != null) return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Добавить группу.
        /// </summary>
        private void AddGroupToolStripButton_Click(object sender, EventArgs e)
        {
            CustomStrategyConfig CurConfig = ((CustomStrategyConfig)CSConfigBSource.Current);
            if (CurConfig != null && ConditionsTreeView.SelectedNode != null)
            {
                TreeNode tn = ConditionsTreeView.SelectedNode;
                // Groups can be created only from a signal root. The button is enabled only there,
                // and this check enforces the same rule if the handler is reached another way.
                if (tn.Tag is SignalType)
                {
                    SignalType Signal = (SignalType)tn.Tag;

                    using (StrategyEditorAddGroup frm = new StrategyEditorAddGroup(CurConfig, Signal))
                    {
                        frm.Owner = this;
                        frm.TopMost = this.TopMost;
                        if (frm.ShowDialog() == DialogResult.OK)
                        {
                            // Only the branch of this signal is rebuilt. The new group appears in
                            // the order the config lists it, among the other groups and before the
                            // ungrouped conditions.
                            RebuildBranch(string.Format("TreeNode_{0}", Signal));
                            TreeNode resnode = FindGroupTreeNode(ConditionsTreeView.Nodes, frm.ResultID);
                            if (resnode != null) ConditionsTreeView.SelectedNode = resnode;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ищет в деревеве условий и возвращает ссылку на узел по ID группы.
        /// </summary>
        private TreeNode FindGroupTreeNode(TreeNodeCollection Nodes, int Group_ID)
        {
            // The search descends into every node not tagged with a group, and returns the first
            // group in tree order that has this ID, whatever its signal.
            foreach (TreeNode tn in Nodes)
            {
                if (tn.Tag is ConditionGroup)
                {
                    if ((tn.Tag as ConditionGroup).ID == Group_ID) return tn;
                }
                else
                {
                    TreeNode found = FindGroupTreeNode(tn.Nodes, Group_ID);
                    if (found != null) return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Добавить одиночный уровень.
        /// </summary>
        private void AddLevelToolStripButton_Click(object sender, EventArgs e)
        {
            CustomStrategyConfig CurConfig = ((CustomStrategyConfig)CSConfigBSource.Current);
            // Adding a level needs only a current strategy. It does not depend on which node is
            // selected.
            if (CurConfig != null)
            {
                using (StrategyEditorAddLevel frm = new StrategyEditorAddLevel(CurConfig, LevelType.Single))
                {
                    frm.Owner = this;
                    frm.TopMost = this.TopMost;
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        // Only the Levels branch changes, because no condition refers to a level
                        // that was just added.
                        RebuildBranch("TreeNode_Levels");
                        TreeNode resnode = FindLevelTreeNode(ConditionsTreeView.Nodes, frm.ResultID);
                        if (resnode != null) ConditionsTreeView.SelectedNode = resnode;
                    }
                }
            }
        }

        /// <summary>
        /// Ищет в деревеве условий и возвращает ссылку на узел по ID уровня.
        /// </summary>
        private TreeNode FindLevelTreeNode(TreeNodeCollection Nodes, int Level_ID)
        {
            // Level nodes sit only under the Levels root, but the search walks the branches in
            // root order and reaches Levels after the four signal roots.
            foreach (TreeNode tn in Nodes)
            {
                if (tn.Tag is LevelID)
                {
                    if ((tn.Tag as LevelID).ID == Level_ID) return tn;
                }
                else
                {
                    TreeNode found = FindLevelTreeNode(tn.Nodes, Level_ID);
                    if (found != null) return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Добавить сетку уровней.
        /// </summary>
        private void AddGridLevels_ToolStripButton_Click(object sender, EventArgs e)
        {
            CustomStrategyConfig CurConfig = ((CustomStrategyConfig)CSConfigBSource.Current);
            // The steps match AddLevelToolStripButton_Click, except that the dialog is asked for
            // LevelType.Grid.
            if (CurConfig != null)
            {
                using (StrategyEditorAddLevel frm = new StrategyEditorAddLevel(CurConfig, LevelType.Grid))
                {
                    frm.Owner = this;
                    frm.TopMost = this.TopMost;
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        RebuildBranch("TreeNode_Levels");
                        TreeNode resnode = FindLevelTreeNode(ConditionsTreeView.Nodes, frm.ResultID);
                        if (resnode != null) ConditionsTreeView.SelectedNode = resnode;
                    }
                }
            }
        }

        /// <summary>
        /// Добавить индикатор.
        /// </summary>
        private void AddCustomIndicator_ToolStripButton_Click(object sender, EventArgs e)
        {
            CustomStrategyConfig CurConfig = ((CustomStrategyConfig)CSConfigBSource.Current);
            if (CurConfig != null)
            {
                using (StrategyEditorAddIndicator frm = new StrategyEditorAddIndicator(CurConfig))
                {
                    frm.Owner = this;
                    frm.TopMost = this.TopMost;
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        // A new indicator is not used by any condition yet, so the signal branches
                        // are left as they are.
                        RebuildBranch("TreeNode_Indicators");
                        TreeNode resnode = FindIndicatorTreeNode(ConditionsTreeView.Nodes, frm.ResultID);
                        if (resnode != null) ConditionsTreeView.SelectedNode = resnode;
                    }
                }
            }
        }

        /// <summary>
        /// Ищет в деревеве условий и возвращает ссылку на узел по ID настроек пользовательского индикатора.
        /// </summary>
        private TreeNode FindIndicatorTreeNode(TreeNodeCollection Nodes, int Indicator_ID)
        {
            // This works like the other Find helpers, but matches on CustomIndicatorConfig.ID.
            foreach (TreeNode tn in Nodes)
            {
                if (tn.Tag is CustomIndicatorConfig)
                {
                    if ((tn.Tag as CustomIndicatorConfig).ID == Indicator_ID) return tn;
                }
                else
                {
                    TreeNode found = FindIndicatorTreeNode(tn.Nodes, Indicator_ID);
                    if (found != null) return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Развернуть все ветви дерева условий.
        /// </summary>
        private void ExpandAllToolStripButton_Click(object sender, EventArgs e)
        {
            ConditionsTreeView.ExpandAll();
        }

        /// <summary>
        /// Свернуть все ветви дерева условий.
        /// </summary>
        private void CollapseAllToolStripButton_Click(object sender, EventArgs e)
        {
            // Collapsing raises AfterCollapse for the collapsed nodes, and that handler runs the
            // toolbar update again.
            ConditionsTreeView.CollapseAll();
        }

        /// <summary>
        /// Событие после схлопывания всех ветвей узла дерева условий.
        /// </summary>
        private void ConditionsTreeView_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            // Collapsing can move the selection to the collapsed parent, so the toolbar state is
            // recomputed for it. e here refers to the collapsed node, not necessarily the selected
            // one.
            ConditionsTreeView_AfterSelect(sender, e);
        }

        /// <summary>
        /// Сохранить конфигурацию стратегии.
        /// </summary>
        private void SaveToolStripButton_Click(object sender, EventArgs e)
        {
            // Every strategy in the list is saved, not only the current one, and no confirmation
            // is asked.
            CustomStrategyHelper.Save(CustomStrategyList.ToList());
        }

        /// <summary>
        /// Добавить новой стратегии.
        /// </summary>
        private void AddToolStripButton_Click(object sender, EventArgs e)
        {
            // The new Id is one above the largest existing Id, so deleting a strategy never causes
            // its Id to be reused while others remain. For example, Ids 1 and 4 give a new Id of
            // 5. An empty list gives 2, because the seed value 1 is also incremented.
            int MaxId = (CustomStrategyList.Count == 0) ? 1 : CustomStrategyList.Max(a => a.Id);
            // The demo limit is three strategies. The same limit and message appear in
            // ImportToolStripButton_Click, so change both together.
            if (CustomStrategyList.Count < 3)
            {
                // Adding through the BindingSource inserts into CustomStrategyList and shows the
                // new row in the grid.
                CSConfigBSource.Add(new CustomStrategyConfig { Id = MaxId + 1 });
                // MoveLast makes the new strategy current. That raises PositionChanged, which
                // builds the tree for it.
                CSConfigBSource.MoveLast();
            }
            else
            {
                MessageBox.Show(this, "Невозможно добавить стратегию, т.к. уже достигнут \nмаксимум для демо версии (3).",
                                    "Достигнут максимум кол-ва стратегий", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Удалить стратегию.
        /// </summary>
        private void DelToolStripButton_Click(object sender, EventArgs e)
        {
            CustomStrategyConfig Config = ((CustomStrategyConfig)CSConfigBSource.Current);
            // The && short-circuits, so no question is shown and nothing is removed when no
            // strategy is current.
            if (Config != null && MessageBox.Show(this, string.Format("Вы действительно хотите удалить {0}?", Config.Name),
                "Подтверждение удаления", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                // Position changes are forced afterwards so the tree and the buttons reflect the
                // new current strategy, or an empty tree if none is left.
                CSConfigBSource.RemoveCurrent();
                CSConfigBSource_PositionChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Экспортировать данные стратегии в файл.
        /// </summary>
        private void ExportToolStripButton_Click(object sender, EventArgs e)
        {
            CustomStrategyConfig Config = ((CustomStrategyConfig)CSConfigBSource.Current);
            if (Config != null)
            {
                // The current strategy's name is offered as the file name.
                SaveFileDialog.FileName = Config.Name;
                // If the dialog is cancelled, no file is written.
                if (SaveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Export happens only when a file name was chosen. The dialog's default
                    // extension is stg.
                    if (SaveFileDialog.FileName != "")
                    {
                        CustomStrategyHelper.ExportConfigToFile(SaveFileDialog.FileName, Config);
                    }
                }
            }
        }

        /// <summary>
        /// Импортировать данные стратегии из файла.
        /// </summary>
        private void ImportToolStripButton_Click(object sender, EventArgs e)
        {
            // The dialog is a form field, so the file name chosen last time is still set the next
            // time it opens.
            if (OpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The limit check comes after the file is picked but before it is read, so a
                // rejected import never parses the file.
                if (CustomStrategyList.Count >= 3)
                {
                    MessageBox.Show(this, "Невозможно добавить стратегию, т.к. уже достигнут \nмаксимум для демо версии (3).",
                                    "Достигнут максимум кол-ва стратегий", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // A null result means the file could not be used, and the error box below is
                // shown.
                CustomStrategyConfig Config = CustomStrategyHelper.ImportConfigFromFile(OpenFileDialog.FileName);
                if (Config != null)
                {
                    // The imported Id is always replaced with one above the current maximum, so an
                    // Id stored in the file can never clash with a strategy already in the list.
                    int MaxId = (CustomStrategyList.Count == 0) ? 1 : CustomStrategyList.Max(a => a.Id);
                    Config.Id = MaxId + 1;
                    // Adding through the source shows the row in the grid. MoveLast then makes it
                    // current and builds its tree.
                    CSConfigBSource.Add(Config);
                    CSConfigBSource.MoveLast();

                    // new Version throws if Config.Version is null or not in a dotted numeric
                    // form. The strategy has already been added by this point, so the warning is
                    // only advisory and the import is not rolled back.
                    Version FileVersion = new Version(Config.Version);
                    // The assembly that holds IndCondition is the reference for "program version",
                    // not the executable. A file is only flagged when its version is strictly
                    // greater.
                    Version ProgramVersion = System.Reflection.Assembly.GetAssembly(typeof(IndCondition)).GetName().Version;
                    if (FileVersion > ProgramVersion)
                    {
                        MessageBox.Show(this, "Внимание!\nФайл стратегии создан в более поздней версии программы, часть данных может быть потеряна.",
                            "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    MessageBox.Show(this, "Невозможно ипортировать файл стратегии, возможно он не совместим с текущей версией программы.",
                        "Ошибка при импорте файла стратегии", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Releases the designer components only when disposing, then the image list the form
        /// created itself, and finally the base form's resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The image list is created in code, not by the designer, so it is not in components
            // and has to be disposed separately.
            if (TreeImagesList != null)
            {
                TreeImagesList.Dispose();
            }

            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StrategyEditor));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.SaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.ConditionsEditToolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.DescriptionPanel = new System.Windows.Forms.Panel();
            this.DescriptionTextBox = new System.Windows.Forms.TextBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UsingIndicatorsText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.ConditionsTreeView = new System.Windows.Forms.TreeView();
            this.StrategyManagerToolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.panel2 = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CSConfigBSource = new System.Windows.Forms.BindingSource(this.components);
            this.SaveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.AddToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.DelToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.ImportToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.ExportToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.CollapseAllToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.ExpandAllToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.AddGroupToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.AddConditionToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.AddConditionC2ToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.AddConditionCLToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.AddConditionGLToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.AddConditionTimeToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.AddLevelToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.AddGridLevels_ToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.AddCustomIndicator_ToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.OnOff_ToolStripButton = new IxriLia.Dialogs.Controls.BindableToolStripButton();
            this.EditToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.DeleteToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.ConditionsEditToolStrip.SuspendLayout();
            this.DescriptionPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.StrategyManagerToolStrip.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CSConfigBSource)).BeginInit();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 410);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(884, 22);
            this.statusStrip1.TabIndex = 7;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // SaveFileDialog
            // 
            this.SaveFileDialog.DefaultExt = "stg";
            this.SaveFileDialog.Filter = "Параметры стратегии|*.stg";
            this.SaveFileDialog.Title = "Экспорт стратегии";
            // 
            // OpenFileDialog
            // 
            this.OpenFileDialog.Filter = "Параметры стратегии|*.stg";
            this.OpenFileDialog.Title = "Импорт стратегии";
            // 
            // ConditionsEditToolStrip
            // 
            this.ConditionsEditToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ConditionsEditToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CollapseAllToolStripButton,
            this.ExpandAllToolStripButton,
            this.toolStripSeparator3,
            this.AddGroupToolStripButton,
            this.AddConditionToolStripButton,
            this.AddConditionC2ToolStripButton,
            this.AddConditionCLToolStripButton,
            this.AddConditionGLToolStripButton,
            this.AddConditionTimeToolStripButton,
            this.toolStripSeparator7,
            this.AddLevelToolStripButton,
            this.AddGridLevels_ToolStripButton,
            this.AddCustomIndicator_ToolStripButton,
            this.toolStripSeparator4,
            this.OnOff_ToolStripButton,
            this.EditToolStripButton,
            this.toolStripSeparator5,
            this.DeleteToolStripButton});
            this.ConditionsEditToolStrip.Location = new System.Drawing.Point(0, 3);
            this.ConditionsEditToolStrip.Name = "ConditionsEditToolStrip";
            this.ConditionsEditToolStrip.Size = new System.Drawing.Size(578, 25);
            this.ConditionsEditToolStrip.TabIndex = 3;
            this.ConditionsEditToolStrip.Text = "Условия";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // DescriptionPanel
            // 
            this.DescriptionPanel.Controls.Add(this.DescriptionTextBox);
            this.DescriptionPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.DescriptionPanel.Location = new System.Drawing.Point(0, 339);
            this.DescriptionPanel.Name = "DescriptionPanel";
            this.DescriptionPanel.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.DescriptionPanel.Size = new System.Drawing.Size(578, 68);
            this.DescriptionPanel.TabIndex = 4;
            // 
            // DescriptionTextBox
            // 
            this.DescriptionTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DescriptionTextBox.Location = new System.Drawing.Point(0, 6);
            this.DescriptionTextBox.Multiline = true;
            this.DescriptionTextBox.Name = "DescriptionTextBox";
            this.DescriptionTextBox.ReadOnly = true;
            this.DescriptionTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.DescriptionTextBox.Size = new System.Drawing.Size(578, 62);
            this.DescriptionTextBox.TabIndex = 5;
            this.DescriptionTextBox.TabStop = false;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridView1.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dataGridView1.ColumnHeadersHeight = 18;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.nameDataGridViewTextBoxColumn,
            this.UsingIndicatorsText});
            this.dataGridView1.DataSource = this.CSConfigBSource;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.GridColor = System.Drawing.Color.LightGray;
            this.dataGridView1.Location = new System.Drawing.Point(3, 28);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(0);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.LemonChiffon;
            this.dataGridView1.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridView1.RowTemplate.Height = 18;
            this.dataGridView1.RowTemplate.ReadOnly = true;
            this.dataGridView1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(297, 311);
            this.dataGridView1.TabIndex = 1;
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "Id";
            this.Column1.FillWeight = 15F;
            this.Column1.HeaderText = "id";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Visible = false;
            // 
            // UsingIndicatorsText
            // 
            this.UsingIndicatorsText.DataPropertyName = "UsingIndicatorsText";
            this.UsingIndicatorsText.HeaderText = "Используемые индикаторы";
            this.UsingIndicatorsText.Name = "UsingIndicatorsText";
            this.UsingIndicatorsText.ReadOnly = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.textBox1);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(297, 68);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Параметры";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(114, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Название стратегии:";
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.CSConfigBSource, "Name", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textBox1.Location = new System.Drawing.Point(123, 19);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(156, 20);
            this.textBox1.TabIndex = 1;
            // 
            // ConditionsTreeView
            // 
            this.ConditionsTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ConditionsTreeView.FullRowSelect = true;
            this.ConditionsTreeView.HideSelection = false;
            this.ConditionsTreeView.Location = new System.Drawing.Point(0, 28);
            this.ConditionsTreeView.Name = "ConditionsTreeView";
            this.ConditionsTreeView.Size = new System.Drawing.Size(578, 311);
            this.ConditionsTreeView.TabIndex = 4;
            this.ConditionsTreeView.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.ConditionsTreeView_AfterCollapse);
            this.ConditionsTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.ConditionsTreeView_AfterSelect);
            this.ConditionsTreeView.DoubleClick += new System.EventHandler(this.ConditionsTreeView_DoubleClick);
            // 
            // StrategyManagerToolStrip
            // 
            this.StrategyManagerToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.StrategyManagerToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SaveToolStripButton,
            this.AddToolStripButton,
            this.DelToolStripButton,
            this.toolStripSeparator1,
            this.ImportToolStripButton,
            this.ExportToolStripButton,
            this.toolStripSeparator2});
            this.StrategyManagerToolStrip.Location = new System.Drawing.Point(3, 3);
            this.StrategyManagerToolStrip.Name = "StrategyManagerToolStrip";
            this.StrategyManagerToolStrip.Size = new System.Drawing.Size(297, 25);
            this.StrategyManagerToolStrip.TabIndex = 0;
            this.StrategyManagerToolStrip.Text = "Стратегии";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(3, 339);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(297, 68);
            this.panel2.TabIndex = 5;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Panel1.Controls.Add(this.dataGridView1);
            this.splitContainer1.Panel1.Controls.Add(this.panel2);
            this.splitContainer1.Panel1.Controls.Add(this.StrategyManagerToolStrip);
            this.splitContainer1.Panel1.Padding = new System.Windows.Forms.Padding(3, 3, 0, 3);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.ConditionsTreeView);
            this.splitContainer1.Panel2.Controls.Add(this.DescriptionPanel);
            this.splitContainer1.Panel2.Controls.Add(this.ConditionsEditToolStrip);
            this.splitContainer1.Panel2.Padding = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.splitContainer1.Size = new System.Drawing.Size(884, 410);
            this.splitContainer1.SplitterDistance = 300;
            this.splitContainer1.SplitterWidth = 3;
            this.splitContainer1.TabIndex = 6;
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            this.nameDataGridViewTextBoxColumn.FillWeight = 60F;
            this.nameDataGridViewTextBoxColumn.HeaderText = "Название";
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            this.nameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // CSConfigBSource
            // 
            this.CSConfigBSource.DataSource = typeof(IxriLia.Strategy.CustomStrategyConfig);
            this.CSConfigBSource.PositionChanged += new System.EventHandler(this.CSConfigBSource_PositionChanged);
            // 
            // SaveToolStripButton
            // 
            this.SaveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SaveToolStripButton.Image = global::IxriLia.Properties.Resources.save_16;
            this.SaveToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SaveToolStripButton.Name = "SaveToolStripButton";
            this.SaveToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.SaveToolStripButton.Text = "Сохранить";
            this.SaveToolStripButton.Click += new System.EventHandler(this.SaveToolStripButton_Click);
            // 
            // AddToolStripButton
            // 
            this.AddToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AddToolStripButton.Image = global::IxriLia.Properties.Resources.document2_add;
            this.AddToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddToolStripButton.Name = "AddToolStripButton";
            this.AddToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.AddToolStripButton.Text = "Добавить";
            this.AddToolStripButton.Click += new System.EventHandler(this.AddToolStripButton_Click);
            // 
            // DelToolStripButton
            // 
            this.DelToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DelToolStripButton.Image = global::IxriLia.Properties.Resources.document2_delete;
            this.DelToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DelToolStripButton.Name = "DelToolStripButton";
            this.DelToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.DelToolStripButton.Text = "Удалить";
            this.DelToolStripButton.Click += new System.EventHandler(this.DelToolStripButton_Click);
            // 
            // ImportToolStripButton
            // 
            this.ImportToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ImportToolStripButton.Image = global::IxriLia.Properties.Resources.import;
            this.ImportToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ImportToolStripButton.Name = "ImportToolStripButton";
            this.ImportToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.ImportToolStripButton.Text = "Импорт";
            this.ImportToolStripButton.Click += new System.EventHandler(this.ImportToolStripButton_Click);
            // 
            // ExportToolStripButton
            // 
            this.ExportToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ExportToolStripButton.Image = global::IxriLia.Properties.Resources.export;
            this.ExportToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExportToolStripButton.Name = "ExportToolStripButton";
            this.ExportToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.ExportToolStripButton.Text = "Экспорт";
            this.ExportToolStripButton.Click += new System.EventHandler(this.ExportToolStripButton_Click);
            // 
            // CollapseAllToolStripButton
            // 
            this.CollapseAllToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.CollapseAllToolStripButton.Image = global::IxriLia.Properties.Resources.collapse_all_16;
            this.CollapseAllToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CollapseAllToolStripButton.Name = "CollapseAllToolStripButton";
            this.CollapseAllToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.CollapseAllToolStripButton.Text = "Свернуть все ветви";
            this.CollapseAllToolStripButton.Click += new System.EventHandler(this.CollapseAllToolStripButton_Click);
            // 
            // ExpandAllToolStripButton
            // 
            this.ExpandAllToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ExpandAllToolStripButton.Image = global::IxriLia.Properties.Resources.expand_all_16;
            this.ExpandAllToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExpandAllToolStripButton.Name = "ExpandAllToolStripButton";
            this.ExpandAllToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.ExpandAllToolStripButton.Text = "Развернуть все ветви";
            this.ExpandAllToolStripButton.Click += new System.EventHandler(this.ExpandAllToolStripButton_Click);
            // 
            // AddGroupToolStripButton
            // 
            this.AddGroupToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AddGroupToolStripButton.Image = global::IxriLia.Properties.Resources.folder_16;
            this.AddGroupToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddGroupToolStripButton.Name = "AddGroupToolStripButton";
            this.AddGroupToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.AddGroupToolStripButton.Text = "Добавить группу условий";
            this.AddGroupToolStripButton.Click += new System.EventHandler(this.AddGroupToolStripButton_Click);
            // 
            // AddConditionToolStripButton
            // 
            this.AddConditionToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AddConditionToolStripButton.Image = global::IxriLia.Properties.Resources.chart_line_16;
            this.AddConditionToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddConditionToolStripButton.Name = "AddConditionToolStripButton";
            this.AddConditionToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.AddConditionToolStripButton.Text = "Добавить индивидуальное условие";
            this.AddConditionToolStripButton.Click += new System.EventHandler(this.AddConditionToolStripButton_Click);
            // 
            // AddConditionC2ToolStripButton
            // 
            this.AddConditionC2ToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AddConditionC2ToolStripButton.Image = global::IxriLia.Properties.Resources.chart_line_cross_2_16;
            this.AddConditionC2ToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddConditionC2ToolStripButton.Name = "AddConditionC2ToolStripButton";
            this.AddConditionC2ToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.AddConditionC2ToolStripButton.Text = "Добавить универсальное условие";
            this.AddConditionC2ToolStripButton.Click += new System.EventHandler(this.AddConditionC2ToolStripButton_Click);
            // 
            // AddConditionCLToolStripButton
            // 
            this.AddConditionCLToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AddConditionCLToolStripButton.Image = global::IxriLia.Properties.Resources.chart_cross_level_16;
            this.AddConditionCLToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddConditionCLToolStripButton.Name = "AddConditionCLToolStripButton";
            this.AddConditionCLToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.AddConditionCLToolStripButton.Text = "Добавить условие сравнения с уровнем";
            this.AddConditionCLToolStripButton.Click += new System.EventHandler(this.AddConditionCLToolStripButton_Click);
            // 
            // AddConditionGLToolStripButton
            // 
            this.AddConditionGLToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AddConditionGLToolStripButton.Image = global::IxriLia.Properties.Resources.chart_cross_gridlevel_16;
            this.AddConditionGLToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddConditionGLToolStripButton.Name = "AddConditionGLToolStripButton";
            this.AddConditionGLToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.AddConditionGLToolStripButton.Text = "Добавить условие сравнения с сеткой уровней";
            this.AddConditionGLToolStripButton.Click += new System.EventHandler(this.AddConditionGLToolStripButton_Click);
            // 
            // AddConditionTimeToolStripButton
            // 
            this.AddConditionTimeToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AddConditionTimeToolStripButton.Image = global::IxriLia.Properties.Resources.clock_16;
            this.AddConditionTimeToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddConditionTimeToolStripButton.Name = "AddConditionTimeToolStripButton";
            this.AddConditionTimeToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.AddConditionTimeToolStripButton.Text = "Добавить временной интервал";
            this.AddConditionTimeToolStripButton.ToolTipText = "Добавить временной интервал";
            this.AddConditionTimeToolStripButton.Click += new System.EventHandler(this.AddConditionTimeToolStripButton1_Click);
            // 
            // AddLevelToolStripButton
            // 
            this.AddLevelToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AddLevelToolStripButton.Image = global::IxriLia.Properties.Resources.chart_label_add_16;
            this.AddLevelToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddLevelToolStripButton.Name = "AddLevelToolStripButton";
            this.AddLevelToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.AddLevelToolStripButton.Text = "Добавить уровень";
            this.AddLevelToolStripButton.Click += new System.EventHandler(this.AddLevelToolStripButton_Click);
            // 
            // AddGridLevels_ToolStripButton
            // 
            this.AddGridLevels_ToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AddGridLevels_ToolStripButton.Image = global::IxriLia.Properties.Resources.grid_levels_add_16;
            this.AddGridLevels_ToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddGridLevels_ToolStripButton.Name = "AddGridLevels_ToolStripButton";
            this.AddGridLevels_ToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.AddGridLevels_ToolStripButton.Text = "Добавить сетку уровней";
            this.AddGridLevels_ToolStripButton.Click += new System.EventHandler(this.AddGridLevels_ToolStripButton_Click);
            // 
            // AddCustomIndicator_ToolStripButton
            // 
            this.AddCustomIndicator_ToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AddCustomIndicator_ToolStripButton.Image = global::IxriLia.Properties.Resources.chart_line_add_16;
            this.AddCustomIndicator_ToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddCustomIndicator_ToolStripButton.Name = "AddCustomIndicator_ToolStripButton";
            this.AddCustomIndicator_ToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.AddCustomIndicator_ToolStripButton.Text = "Добавить индикатор";
            this.AddCustomIndicator_ToolStripButton.Click += new System.EventHandler(this.AddCustomIndicator_ToolStripButton_Click);
            // 
            // OnOff_ToolStripButton
            // 
            this.OnOff_ToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.OnOff_ToolStripButton.Image = global::IxriLia.Properties.Resources.off_16;
            this.OnOff_ToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.OnOff_ToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.OnOff_ToolStripButton.Name = "OnOff_ToolStripButton";
            this.OnOff_ToolStripButton.Size = new System.Drawing.Size(30, 22);
            this.OnOff_ToolStripButton.Text = "Вкл/выкл элемент";
            this.OnOff_ToolStripButton.Click += new System.EventHandler(this.OnOff_ToolStripButton_Click);
            // 
            // EditToolStripButton
            // 
            this.EditToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.EditToolStripButton.Image = global::IxriLia.Properties.Resources.pencil_16;
            this.EditToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.EditToolStripButton.Name = "EditToolStripButton";
            this.EditToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.EditToolStripButton.Text = "Редактировать элемент";
            this.EditToolStripButton.Click += new System.EventHandler(this.EditToolStripButton_Click);
            // 
            // DeleteToolStripButton
            // 
            this.DeleteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DeleteToolStripButton.Image = global::IxriLia.Properties.Resources.close_all_red_16;
            this.DeleteToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeleteToolStripButton.Name = "DeleteToolStripButton";
            this.DeleteToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.DeleteToolStripButton.Text = "Удалить элемент";
            this.DeleteToolStripButton.Click += new System.EventHandler(this.DeleteToolStripButton_Click);
            // 
            // StrategyEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 432);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(600, 420);
            this.Name = "StrategyEditor";
            this.Text = "Конструктор стратегий";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.StrategyEditor_FormClosing);
            this.ConditionsEditToolStrip.ResumeLayout(false);
            this.ConditionsEditToolStrip.PerformLayout();
            this.DescriptionPanel.ResumeLayout(false);
            this.DescriptionPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.StrategyManagerToolStrip.ResumeLayout(false);
            this.StrategyManagerToolStrip.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.CSConfigBSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Container created in InitializeComponent. It owns the binding source and is released in
        /// Dispose.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// The single binding source for the whole form. The grid, the name box and every handler
        /// read the current strategy from it, and its PositionChanged event triggers tree rebuilds.
        /// </summary>
        private BindingSource CSConfigBSource;
        private StatusStrip statusStrip1;
        /// <summary>
        /// This field has the same name as its type. Inside this class, member accesses such as
        /// SaveFileDialog.FileName act on this export dialog.
        /// </summary>
        private SaveFileDialog SaveFileDialog;
        /// <summary>
        /// This is the import dialog, limited to files with the stg pattern by its filter.
        /// </summary>
        private OpenFileDialog OpenFileDialog;
        private ToolStrip ConditionsEditToolStrip;
        private ToolStripButton CollapseAllToolStripButton;
        private ToolStripButton ExpandAllToolStripButton;
        private ToolStripSeparator toolStripSeparator3;
        /// <summary>
        /// Enabled only while a signal root is selected, as set in AfterSelect.
        /// </summary>
        private ToolStripButton AddGroupToolStripButton;
        private ToolStripButton AddConditionToolStripButton;
        private ToolStripButton AddConditionC2ToolStripButton;
        private ToolStripButton AddConditionCLToolStripButton;
        /// <summary>
        /// No selection handler touches this button, so a level can be added whatever is selected.
        /// </summary>
        private ToolStripButton AddLevelToolStripButton;
        private ToolStripButton AddConditionTimeToolStripButton;
        private ToolStripSeparator toolStripSeparator4;
        /// <summary>
        /// Also triggered by a double-click on the tree.
        /// </summary>
        private ToolStripButton EditToolStripButton;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton DeleteToolStripButton;
        private Panel DescriptionPanel;
        /// <summary>
        /// Read-only box that AfterSelect fills with a text for the selected item.
        /// </summary>
        private TextBox DescriptionTextBox;
        private DataGridView dataGridView1;
        private GroupBox groupBox2;
        private Label label1;
        /// <summary>
        /// Bound two-way to the current strategy's Name and updated on every keystroke, so renaming
        /// here changes the grid row right away.
        /// </summary>
        private TextBox textBox1;
        /// <summary>
        /// Its image list is assigned in code by SetTreeImagesList, not by the designer.
        /// </summary>
        private TreeView ConditionsTreeView;
        private ToolStrip StrategyManagerToolStrip;
        private ToolStripButton SaveToolStripButton;
        private ToolStripButton AddToolStripButton;
        private ToolStripButton DelToolStripButton;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton ImportToolStripButton;
        private ToolStripButton ExportToolStripButton;
        private ToolStripSeparator toolStripSeparator2;
        private Panel panel2;
        private SplitContainer splitContainer1;
        /// <summary>
        /// Hidden column bound to Id.
        /// </summary>
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        /// <summary>
        /// Shows the config's UsingIndicatorsText. The ResetCurrentItem calls after edits refresh
        /// it.
        /// </summary>
        private DataGridViewTextBoxColumn UsingIndicatorsText;
        private ToolStripButton AddCustomIndicator_ToolStripButton;
        /// <summary>
        /// Custom button type from the Controls namespace. This form sets only its Image and
        /// Enabled state.
        /// </summary>
        private Controls.BindableToolStripButton OnOff_ToolStripButton;
        /// <summary>
        /// Adds a grid of levels. Like the single-level button, it is never disabled by the
        /// selection.
        /// </summary>
        private ToolStripButton AddGridLevels_ToolStripButton;
        private ToolStripSeparator toolStripSeparator7;
        /// <summary>
        /// Enabled together with the other Add-condition buttons whenever a signal root, group or
        /// condition is selected.
        /// </summary>
        private ToolStripButton AddConditionGLToolStripButton;
    }
}
