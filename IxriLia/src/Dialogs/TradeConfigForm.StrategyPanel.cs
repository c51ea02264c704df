/*
 * Builds the settings page for the strategy selected in BSource from its StrategyControls
 * declarations. Each declared item becomes WinForms controls inside MTC_Panel, and editable ones
 * are bound to the "controls" table of the item's StrategyConfig. AddMTCPanel disposes the
 * previous page, then places items row by row in a current container. That container starts as a
 * plain docked panel and is replaced by each declared group box. Every generated control is named
 * after its declaration key, its caption "key_Label" and a copy button "key_Button", and the two
 * color handlers rely on this naming to find controls again.
 */
using IxriLia.Components.Log;
using IxriLia.Dialogs.Controls;
using IxriLia.Properties;
using IxriLia.Strategy;
using StrategyInterface;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace IxriLia.Dialogs
{
    /// <summary>
    /// Окно выбора стратегии робота
    /// </summary>
    public partial class TradeConfigForm: Form
    {
        /// <summary>
        /// Добавить из стратегии панель настроек
        /// </summary>
        private void AddMTCPanel()
        {
            // The direct cast throws if Current holds some other type. An empty binding source
            // gives null, which the check below handles.
            Settings_item S = (Settings_item)BSource.Current;

            // Controls.Clear only detaches children without disposing them, so the old controls
            // are copied out first and then disposed one by one.
            Control[] controls = MTC_Panel.Controls.Cast<Control>().ToArray();

            MTC_Panel.Controls.Clear();

            foreach (var ctrl in controls)
            {
                // Disposing a container also disposes the controls inside it, so fields nested in
                // an old group box are released with it.
                ctrl.Dispose();
            }

            // With nothing selected or no declared controls, the old page stays cleared and nothing
            // new is built.
            if (S == null || S.StrategyControls == null)
            {
                return;
            }

            // Создаем поле
            int Xoffset = StrategyComboBox.Location.X + 40; // Отступ слева для полей
            // Vertical position of the next row inside the current container. It grows by
            // padding_bottom per row and restarts at each group box.
            int Yoffset = 0;
            // The height of the form's strategy combo box serves as the row height unit. Button
            // heights are 1.15 of it, and the first row in a group box starts at two thirds of it.
            int Elementno = StrategyComboBox.Height;

            // Declared widths are design units for a 152-pixel reference field, and this factor
            // rescales them to the real width of StrategyComboBox. For example, a 228-pixel box
            // gives a factor of 1.5, so a declared width of 100 becomes Math.Ceiling(150) = 150
            // pixels. The cast to decimal keeps the division from truncating to an integer.
            decimal width_dim = (decimal)StrategyComboBox.Size.Width / 152;

            // Row pitch is copied from the spacing between two fixed combo boxes on the form, so
            // generated rows follow the same vertical rhythm. If those boxes sit at Y 10 and 37,
            // each row starts 27 pixels below the previous one.
            int padding_bottom = CustomStrategyConfigComboBox.Location.Y - StrategyComboBox.Location.Y;

            // Generated fields stay pinned to the top-left of their container when it resizes.
            var anchors = AnchorStyles.Left | AnchorStyles.Top;

            // Layout is suspended while controls are added and resumed once after the loop. The
            // unknown-type branch continues instead of returning, so the final ResumeLayout is
            // reached.
            MTC_Panel.SuspendLayout();

            // The panel is scrolled back to its origin before new children go in, so their
            // positions are not shifted by the previous page's scroll offset.
            MTC_Panel.AutoScrollPosition = new Point();

            // Container for items declared before any group box. It is typed as Control so it can
            // later be replaced by a BetterGroupBox.
            Control panel = new Panel()
            {
                AutoSize = true,
                Dock = DockStyle.Top,
                Padding = new Padding(0),
            };

            // This first container is added to MTC_Panel directly; later group boxes are added
            // beside it, not inside it.
            MTC_Panel.Controls.Add(panel);

            panel.BringToFront(); // Чтобы было над скроллом

            // Iteration order decides the on-screen order. Each key becomes the control Name and
            // must also name a column in the "controls" table, because the bindings below use it
            // as the data member.
            foreach (var item in S.StrategyControls)
            {
                // Перетипизация -----------------------------------------------------
                if (item.Value is S_GroupBox GBpanel)
                {
                    // A declared group box opens a new container. It is added to MTC_Panel itself,
                    // never nested in the previous group, and every following item goes into it
                    // until the next group box.
                    BetterGroupBox betterGroupBox = new BetterGroupBox()
                    {
                        Name = item.Key,
                        Text = GBpanel.LabelText,
                        AutoSize = true,
                        Dock = DockStyle.Top,
                        Padding = new Padding(0)
                    };

                    // Color.Transparent works as the "not set" value throughout: a declared color
                    // is applied only when it differs from it, otherwise the WinForms default
                    // stays.
                    if (GBpanel.BackColor != Color.Transparent)
                    {
                        betterGroupBox.BackColor = GBpanel.BackColor;
                    }

                    if (GBpanel.TextColor != Color.Transparent)
                    {
                        betterGroupBox.ForeColor = GBpanel.TextColor;
                    }


                    MTC_Panel.Controls.Add(betterGroupBox);

                    // With Dock set to Top, the control at the front of the z-order is docked last
                    // and so sits below the others. Bringing each new group to the front keeps
                    // groups in declaration order from top to bottom.
                    betterGroupBox.BringToFront();

                    // From here on, captions and fields are added to this group box, with
                    // Locations relative to it.
                    panel = betterGroupBox;

                    // The first row in a group starts below its caption, at two thirds of the row
                    // height rounded up. With a 21-pixel combo box that is Math.Ceiling(14.0) =
                    // 14.
                    Yoffset = Convert.ToInt32(Math.Ceiling(Elementno / 1.5f));

                    // Skips the row advance at the end of the loop, because the group box itself
                    // takes no row.
                    continue;
                }
                else if (item.Value is S_TextBox Tbox)
                {
                    // Создаем контрол - label
                    Label lb = new Label()
                    {
                        Name = $"{item.Key}_Label",
                        AutoSize = true,
                        Text = Tbox.LabelText,
                        Location = new Point(2, Yoffset + 3),
                    };

                    if (Tbox.LabelColor != Color.Transparent)
                    {
                        lb.ForeColor = Tbox.LabelColor;
                    }

                    // Within the text box branch, declarations that are also S_GraphID_TextBox get
                    // an extra copy-to-clipboard button beside the box.
                    bool IsGraphics = item.Value is S_GraphID_TextBox;

                    // Tag carries the declared value type; TextBox_Validating reads it back to
                    // choose which parse check to run.
                    TextBox TBox = new TextBox()
                    {
                        Name = item.Key,
                        Location = new Point(Xoffset + Tbox.XOffset, Yoffset),
                        Width = Convert.ToInt32(Math.Ceiling(Tbox.Width * width_dim)),
                        Height = 21,
                        Anchor = anchors,
                        Tag = Tbox.ValueType
                    };

                    if (Tbox.BackColor != Color.Transparent)
                    {
                        TBox.BackColor = Tbox.BackColor;
                    }

                    if (Tbox.TextColor != Color.Transparent)
                    {
                        TBox.ForeColor = Tbox.TextColor;
                    }

                    // Добавляем элемент на панель
                    panel.Controls.Add(lb);
                    panel.Controls.Add(TBox);

                    if (IsGraphics)
                    {
                        // Makes room for the button by taking 26 scaled units off the already
                        // scaled width. With a factor of 1.5 that is Math.Ceiling(39) = 39 pixels.
                        TBox.Width = TBox.Width - Convert.ToInt32(Math.Ceiling(26 * width_dim));

                        // The button's X is derived from the declared, unscaled width minus 23.
                        // Its Tag holds the text box, so CopyToClipboardButton_Click knows which
                        // text to copy.
                        Button btn = new Button()
                        {
                            Name = $"{item.Key}_Button",
                            Location = new Point(Xoffset + Tbox.XOffset + Tbox.Width + (IsGraphics ? -23 : 0), Yoffset - 2),
                            Width = Convert.ToInt32(Math.Ceiling(24 * width_dim)),
                            Height = Convert.ToInt32(Elementno * 1.15),
                            Anchor = anchors,
                            TextAlign = ContentAlignment.MiddleCenter,
                            Image = Resources.clipboard_sign,
                            Tag = TBox
                        };

                        btn.Click += CopyToClipboardButton_Click;

                        panel.Controls.Add(btn);
                    }

                    // Binding to the table's default view ties the field to the view's current
                    // row, column item.Key. OnPropertyChanged writes each edit to the row
                    // immediately instead of when the field is left.
                    DataView Source = S.StrategyConfig.Tables["controls"].DefaultView;

                    TBox.DataBindings.Add("Text", Source, item.Key, false, DataSourceUpdateMode.OnPropertyChanged);

                    // Plain string fields get no validation. Numeric ones are checked by
                    // TextBox_Validating, which can keep focus in the field until the text parses.
                    if (Tbox.ValueType != TextBoxValueType.String)
                        TBox.Validating += TextBox_Validating;
                }
                else if (item.Value is S_ComboBox Combox) // Comboбокс
                {
                    // As with the other fields, the caption sits at x = 2 and 3 pixels below the
                    // row top. It is named "key_Label" so DataHelper_ControlLabelColorChanged can
                    // find it.
                    Label comboLabel = new Label()
                    {
                        Name = $"{item.Key}_Label",
                        AutoSize = true,
                        Text = Combox.LabelText,
                        Location = new Point(2, Yoffset + 3),
                    };

                    if (Combox.LabelColor != Color.Transparent)
                    {
                        comboLabel.ForeColor = Combox.LabelColor;
                    }

                    ComboBox comboBox = new ComboBox()
                    {
                        Name = item.Key,
                        Location = new Point(Xoffset + Combox.XOffset, Yoffset),
                        Width = Convert.ToInt32(Math.Ceiling(Combox.Width * width_dim)),
                        Height = Elementno,
                        Anchor = anchors
                    };

                    // Items are filled before the binding is added because the column is bound to
                    // SelectedIndex, so it stores a position in this list, and a position only
                    // refers to an entry once the entries exist.
                    comboBox.Items.AddRange(Combox.Items);

                    // AllowEdit lets the user type into the box; otherwise the choice is limited
                    // to the listed items.
                    if (Combox.AllowEdit)
                    {
                        comboBox.DropDownStyle = ComboBoxStyle.DropDown;
                    }
                    else
                    {
                        comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                    }

                    panel.Controls.Add(comboLabel);
                    panel.Controls.Add(comboBox);

                    DataView Source = S.StrategyConfig.Tables["controls"].DefaultView;

                    comboBox.DataBindings.Add("SelectedIndex", Source, item.Key, false, DataSourceUpdateMode.OnPropertyChanged);
                }
                else if (item.Value is S_NumericUpDown Numerbox) // NumerBox
                {
                    Label numUpDownLabel = new Label()
                    {
                        Name = $"{item.Key}_Label",
                        AutoSize = true,
                        Text = Numerbox.LabelText,
                        Location = new Point(2, Yoffset + 3),
                    };

                    if (Numerbox.LabelColor != Color.Transparent)
                    {
                        numUpDownLabel.ForeColor = Numerbox.LabelColor;
                    }

                    // Unlike the other fields, the declared Width is used as is, without width_dim
                    // scaling. Min, Max, Increment and DecimalPlaces come straight from the
                    // declaration.
                    NumericUpDown numUpDown = new NumericUpDown()
                    {
                        Name = item.Key,
                        DecimalPlaces = Numerbox.DecimalPlaces,
                        Maximum = Numerbox.Max,
                        Minimum = Numerbox.Min,
                        Increment = Numerbox.Increment, // Изменение по кнопкам,
                        Location = new Point(Xoffset + Numerbox.XOffset, Yoffset),
                        Width = Numerbox.Width,
                        Anchor = anchors
                    };

                    // The second child of a NumericUpDown is its inner edit box, which derives
                    // from TextBox. Capping it at 10 characters limits how long a typed number can
                    // be.
                    TextBox _textBox = (TextBox)numUpDown.Controls[1];
                    _textBox.MaxLength = 10;

                    if (Numerbox.BackColor != Color.Transparent)
                    {
                        numUpDown.BackColor = Numerbox.BackColor;
                    }

                    if (Numerbox.TextColor != Color.Transparent)
                    {
                        numUpDown.ForeColor = Numerbox.TextColor;
                    }

                    panel.Controls.Add(numUpDownLabel);
                    panel.Controls.Add(numUpDown);

                    DataView Source = S.StrategyConfig.Tables["controls"].DefaultView;

                    // The column is bound to Value, so its content must convert to decimal.
                    numUpDown.DataBindings.Add("Value", Source, item.Key, false, DataSourceUpdateMode.OnPropertyChanged);
                }
                else if (item.Value is S_InfoBox Ifobox) // Текстовое поле только для чтения
                {
                    // SingleOrDefault returns null when no info entry has this key, which gives an
                    // empty box, and throws if two entries share the key.
                    InfoBoxData box = S.InfoData.SingleOrDefault(a => a.Key == item.Key);

                    Label lb = new Label()
                    {
                        Name = $"{item.Key}_Label",
                        AutoSize = true,
                        Text = Ifobox.LabelText,
                        Location = new Point(2, Yoffset + 3),
                    };

                    if (Ifobox.LabelColor != Color.Transparent)
                    {
                        lb.ForeColor = Ifobox.LabelColor;
                    }

                    // Read-only: info boxes display values and are never bound for writing to the
                    // strategy table.
                    TextBox TBox = new TextBox()
                    {
                        Name = item.Key,
                        Location = new Point(Xoffset + Ifobox.XOffset, Yoffset),
                        Width = Convert.ToInt32(Math.Ceiling(Ifobox.Width * width_dim)),
                        Height = Elementno,
                        ReadOnly = true,
                        Anchor = anchors,
                        Text = box != null ? box.Value : string.Empty
                    };

                    if (Ifobox.BackColor != Color.Transparent)
                    {
                        TBox.BackColor = Ifobox.BackColor;
                    }

                    if (Ifobox.TextColor != Color.Transparent)
                    {
                        TBox.ForeColor = Ifobox.TextColor;
                    }

                    panel.Controls.Add(lb);
                    panel.Controls.Add(TBox);

                    // A second, identical lookup supplies the binding source. With
                    // DataSourceUpdateMode.Never the binding only pushes data's Value into the box
                    // and nothing flows back. Without a matching entry the box keeps the empty
                    // text set above.
                    InfoBoxData data = S.InfoData.SingleOrDefault(a => a.Key == item.Key);

                    if (data != null)
                    {
                        TBox.DataBindings.Add("Text", data, "Value", false, DataSourceUpdateMode.Never);
                    }
                }
                else if (item.Value is S_DateTimePicker DTPickerbox)
                {
                    Label DTPicker_Label = new Label()
                    {
                        Name = $"{item.Key}_Label",
                        AutoSize = true,
                        Text = DTPickerbox.LabelText,
                        Location = new Point(2, Yoffset + 3),
                    };

                    if (DTPickerbox.LabelColor != Color.Transparent)
                    {
                        DTPicker_Label.ForeColor = DTPickerbox.LabelColor;
                    }

                    // The declared Format is cast by number, so each DTPickerFormat member needs
                    // the same numeric value as its counterpart in DateTimePickerFormat.
                    DateTimePicker DTPicker = new DateTimePicker()
                    {
                        Name = item.Key,
                        Width = Convert.ToInt32(Math.Ceiling(DTPickerbox.Width * width_dim)),
                        Location = new Point(Xoffset + DTPickerbox.XOffset, Yoffset),
                        Format = (DateTimePickerFormat)DTPickerbox.Format,
                        CustomFormat = DTPickerbox.CustomFormat,
                        Anchor = anchors,
                        MinDate = DTPickerbox.MinDate,
                        MaxDate = DTPickerbox.MaxDate,
                        Value = DTPickerbox.Value
                    };

                    // Time-only pickers get spin buttons instead of a drop-down calendar.
                    if(DTPickerbox.Format == DTPickerFormat.Time)
                    {
                        DTPicker.ShowUpDown = true;
                    }

                    panel.Controls.Add(DTPicker_Label);
                    panel.Controls.Add(DTPicker);

                    DataView Source = S.StrategyConfig.Tables["controls"].DefaultView;

                    // The binding targets Text rather than Value, so the column holds the picker's
                    // formatted text.
                    DTPicker.DataBindings.Add("Text", Source, item.Key, false, DataSourceUpdateMode.OnPropertyChanged);
                }
                else if (item.Value is S_CheckBox ChkBox)
                {
                    // Создаех Checkbox
                    CheckBox ChkBox_Item = new CheckBox()
                    {
                        Name = item.Key,
                        Text = ChkBox.LabelText,
                        AutoSize = true,
                        Location = new Point(5, Yoffset + 3)
                    };

                    // The check box carries its own caption and gets no separate "key_Label", so
                    // label color changes sent for it find nothing to recolor.
                    if (ChkBox.TextColor != Color.Transparent)
                    {
                        ChkBox_Item.ForeColor = ChkBox.TextColor;
                    }

                    if (ChkBox.BackColor != Color.Transparent)
                    {
                        ChkBox_Item.BackColor = ChkBox.BackColor;
                    }

                    panel.Controls.Add(ChkBox_Item);

                    // Привязка
                    DataView Source = S.StrategyConfig.Tables["controls"].DefaultView;

                    // Checked is bound, so the column value must convert to a boolean.
                    ChkBox_Item.DataBindings.Add("Checked", Source, item.Key, false, DataSourceUpdateMode.OnPropertyChanged);
                }
                else if (item.Value is S_Button Btn_item)
                {
                    // Создаем контрол - label
                    Label lb = new Label()
                    {
                        Name = $"{item.Key}_Label",
                        AutoSize = true,
                        Text = Btn_item.LabelText,
                        Location = new Point(2, Yoffset + 3),
                    };

                    if (Btn_item.LabelColor != Color.Transparent)
                    {
                        lb.ForeColor = Btn_item.LabelColor;
                    }

                    // Row buttons sit 2 pixels higher and are 15% taller than the row height, so
                    // they line up with neighboring fields. With a 21-pixel unit that is
                    // Convert.ToInt32(24.15) = 24 pixels.
                    Button btn = new Button()
                    {
                        Name = item.Key,
                        Location = new Point(Xoffset + Btn_item.XOffset, Yoffset - 2),
                        Width = (int)Math.Ceiling(Btn_item.Width * width_dim),
                        Height = Convert.ToInt32(Elementno * 1.15),
                        Anchor = anchors,
                        TextAlign = ContentAlignment.MiddleCenter,
                        Text = Btn_item.Text
                    };

                    // ButtonIcon.Null means no picture. Any other value is mapped to a bundled
                    // resource image, and a value with no case below leaves the button without
                    // one.
                    if (Btn_item.Icon != ButtonIcon.Null)
                    {
                        switch (Btn_item.Icon)
                        {
                            case ButtonIcon.down:
                                {
                                    btn.Image = Resources.br_down_16;
                                    break;
                                }
                            case ButtonIcon.left:
                                {
                                    btn.Image = Resources.br_left_16;
                                    break;
                                }
                            case ButtonIcon.right:
                                {
                                    btn.Image = Resources.br_right_16;
                                    break;
                                }
                            case ButtonIcon.up:
                                {
                                    btn.Image = Resources.br_up_16;
                                    break;
                                }
                            case ButtonIcon.block:
                                {
                                    btn.Image = Resources.block_16;
                                    break;
                                }
                            case ButtonIcon.buy:
                                {
                                    btn.Image = Resources.buy_16;
                                    break;
                                }
                            case ButtonIcon.buyClose:
                                {
                                    btn.Image = Resources.buy_close_16;
                                    break;
                                }
                            case ButtonIcon.buyMarket:
                                {
                                    btn.Image = Resources.buy_market_16;
                                    break;
                                }
                            case ButtonIcon.buttonAdd:
                                {
                                    btn.Image = Resources.button_add_16;
                                    break;
                                }
                            case ButtonIcon.buttonClose:
                                {
                                    btn.Image = Resources.button_close_16;
                                    break;
                                }
                            case ButtonIcon.buttonHelp:
                                {
                                    btn.Image = Resources.button_help_16;
                                    break;
                                }
                            case ButtonIcon.buttonInfo:
                                {
                                    btn.Image = Resources.button_info_16;
                                    break;
                                }
                            case ButtonIcon.buttonOff:
                                {
                                    btn.Image = Resources.button_turn_off_16;
                                    break;
                                }
                            case ButtonIcon.buttonOn:
                                {
                                    btn.Image = Resources.button_turn_on_16;
                                    break;
                                }
                            case ButtonIcon.buttonSettings:
                                {
                                    btn.Image = Resources.button_settings_16;
                                    break;
                                }
                            case ButtonIcon.closeAll:
                                {
                                    btn.Image = Resources.close_all_red_16;
                                    break;
                                }
                            case ButtonIcon.downCircleBlue:
                                {
                                    btn.Image = Resources.down_icon_blue_16;
                                    break;
                                }
                            case ButtonIcon.downCircleGreen:
                                {
                                    btn.Image = Resources.down_icon_16;
                                    break;
                                }
                            case ButtonIcon.downCircleRed:
                                {
                                    btn.Image = Resources.down_icon_stop_16;
                                    break;
                                }
                            case ButtonIcon.error:
                                {
                                    btn.Image = Resources.error_16;
                                    break;
                                }
                            case ButtonIcon.frontBuy:
                                {
                                    btn.Image = Resources.front_buy;
                                    break;
                                }
                            case ButtonIcon.frontSell:
                                {
                                    btn.Image = Resources.front_sell;
                                    break;
                                }
                            case ButtonIcon.info:
                                {
                                    btn.Image = Resources.info_16;
                                    break;
                                }
                            case ButtonIcon.killAlgoOrders:
                                {
                                    btn.Image = Resources.kill_algo_orders_16;
                                    break;
                                }
                            case ButtonIcon.killAll:
                                {
                                    btn.Image = Resources.kill_all_16;
                                    break;
                                }
                            case ButtonIcon.killAllOrders:
                                {
                                    btn.Image = Resources.kill_all_orders_16;
                                    break;
                                }
                            case ButtonIcon.killStop:
                                {
                                    btn.Image = Resources.kill_stop_16;
                                    break;
                                }
                            case ButtonIcon.newOrder:
                                {
                                    btn.Image = Resources.add_order_16;
                                    break;
                                }
                            case ButtonIcon.newStop:
                                {
                                    btn.Image = Resources.add_stop_order_16;
                                    break;
                                }
                            case ButtonIcon.plus:
                                {
                                    btn.Image = Resources.plus_16;
                                    break;
                                }
                            case ButtonIcon.refresh:
                                {
                                    btn.Image = Resources.refresh_16;
                                    break;
                                }
                            case ButtonIcon.reverse:
                                {
                                    btn.Image = Resources.reverse_green_red_16;
                                    break;
                                }
                            case ButtonIcon.save:
                                {
                                    btn.Image = Resources.save_16;
                                    break;
                                }
                            case ButtonIcon.sell:
                                {
                                    btn.Image = Resources.sell_16;
                                    break;
                                }
                            case ButtonIcon.sellClose:
                                {
                                    btn.Image = Resources.sell_close_16;
                                    break;
                                }
                            case ButtonIcon.sellMarket:
                                {
                                    btn.Image = Resources.sell_market_16;
                                    break;
                                }
                            case ButtonIcon.takeSpread:
                                {
                                    btn.Image = Resources.take_spread_16;
                                    break;
                                }
                            case ButtonIcon.tick:
                                {
                                    btn.Image = Resources.tick_16;
                                    break;
                                }
                            case ButtonIcon.undo:
                                {
                                    btn.Image = Resources.undo_16;
                                    break;
                                }
                            case ButtonIcon.upCircleBlue:
                                {
                                    btn.Image = Resources.up_icon_blue_16;
                                    break;
                                }
                            case ButtonIcon.upCircleGreen:
                                {
                                    btn.Image = Resources.up_icon_16;
                                    break;
                                }
                            case ButtonIcon.upCircleRed:
                                {
                                    btn.Image = Resources.up_icon_stop_16;
                                    break;
                                }
                            case ButtonIcon.waiting:
                                {
                                    btn.Image = Resources.clock_16;
                                    break;
                                }
                            case ButtonIcon.warning:
                                {
                                    btn.Image = Resources.warning_16;
                                    break;
                                }
                        }

                        // AboveText is mapped to Overlay, which draws image and text in the same
                        // area. An unmatched position keeps the button's default relation.
                        switch (Btn_item.IconPosition)
                        {
                            case TextIconRelation.AboveText:
                                {
                                    btn.TextImageRelation = TextImageRelation.Overlay;
                                    break;
                                }
                            case TextIconRelation.ImageBeforeText:
                                {
                                    btn.TextImageRelation = TextImageRelation.ImageBeforeText;
                                    break;
                                }
                            case TextIconRelation.TextBeforeImage:
                                {
                                    btn.TextImageRelation = TextImageRelation.TextBeforeImage;
                                    break;
                                }
                        }

                        // Every button that has an icon gets its image aligned to the middle
                        // right, whatever the relation chosen above.
                        btn.ImageAlign = ContentAlignment.MiddleRight;
                    }

                    if (Btn_item.TextColor != Color.Transparent)
                    {
                        btn.ForeColor = Btn_item.TextColor;
                    }

                    if (Btn_item.BackColor != Color.Transparent)
                    {
                        btn.BackColor = Btn_item.BackColor;
                    }

                    // Добавляем элемент на панель
                    panel.Controls.Add(lb);
                    panel.Controls.Add(btn);

                    // The click forwards the declaration key to the strategy's ModulesManager. The
                    // lambda captures this iteration's item and the current S, so each button
                    // reports its own key.
                    btn.Click += (s, e) => S.ModulesManager.OnControlValueChanged(item.Key);
                }
                else
                {
                    // An unknown declaration is logged and skipped. The continue also skips the
                    // row advance, so no gap is left.
                    LogHelper.Add(EventType.System, S, "Ошибка! Файл стратегии содержит неизвестный тип контрола!", LogIcon.Error);
                    continue;
                }

                // Every placed field, of any type, advances the row by the same pitch.
                Yoffset = Yoffset + padding_bottom;
            }

            MTC_Panel.ResumeLayout();
        }

        /// <summary>
        /// Runs when a numeric text box loses focus. Integer text must parse as int, and Double
        /// text must parse as decimal in the current culture. On failure the error icon appears and
        /// e.Cancel keeps focus in the box; on success the error is cleared. For example,
        /// "3000000000" fails the Integer check because it exceeds the int range, and an empty box
        /// fails both checks.
        /// </summary>
        private void TextBox_Validating(object sender, CancelEventArgs e)
        {
            TextBox TBox = sender as TextBox;

            // String boxes never subscribe to this handler, and any other unlisted type falls
            // through the switch without a check.
            if (TBox.Tag is TextBoxValueType TextType)
            {
                switch (TextType)
                {
                    case TextBoxValueType.Integer:
                        {
                            int value = 0;
                            if (!int.TryParse(TBox.Text, out value))
                            {
                                errorProvider1.SetError(TBox, "Введенное значение не является целым числом.");
                                e.Cancel = true;
                            }
                            else
                            {
                                errorProvider1.SetError(TBox, string.Empty);
                            }
                            break;
                        }
                    case TextBoxValueType.Double:
                        {
                            decimal value = 0;
                            if (!decimal.TryParse(TBox.Text, out value))
                            {
                                errorProvider1.SetError(TBox, "Введенное значение не является числом.");
                                e.Cancel = true;
                            }
                            else
                            {
                                errorProvider1.SetError(TBox, string.Empty);
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Handles the copy button beside a graph-id text box, whose Tag holds that text box.
        /// Focusing and selecting all shows the user what was copied. SetDataObject with copy set
        /// to false does not keep the data after the application exits. It retries 5 times, 200 ms
        /// apart, before throwing ExternalException, which is reported in a message box instead of
        /// escaping.
        /// </summary>
        private void CopyToClipboardButton_Click(object sender, EventArgs e)
        {
            if ((sender as Button).Tag is TextBox textBox)
            {
                textBox.Focus();

                textBox.SelectAll();

                try
                {
                    Clipboard.SetDataObject(textBox.Text, false, 5, 200);
                }
                catch(ExternalException)
                {
                    MessageBox.Show(this, "Данные невозможно поместить в буфер обмена.\nВозможно буфер обмена используется другим процессом.", "Ошибка при копировании", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// Invoke runs the update on the form's UI thread and blocks the calling thread until it
        /// completes. Find with searchAllChildren set to true also looks inside group boxes for the
        /// control named after the key. Combo boxes and date pickers are not in the accepted list,
        /// so they keep their colors.
        /// </summary>
        private void DataHelper_ControlColorChanged(object sender, ControlColorEventArgs e)
        {
            Invoke(new Action(() =>
            {
                Settings_item S = (Settings_item)BSource.Current;

                if (S == null || S.StrategyControls == null)
                {
                    return;
                }

                // Events for another settings item are ignored, even if a control with the same
                // name exists on the current page.
                if (S.id == e.Id)
                {
                    var filters = MTC_Panel.Controls.Find(e.ControlName, true);

                    if (filters.Length > 0)
                    {
                        // Only the first match is recolored; other controls sharing that name are
                        // left untouched.
                        Control control = filters.First();

                        if (control is TextBox || control is NumericUpDown || control is CheckBox || control is Button)
                        {
                            if (control.BackColor != e.BackColor)
                            {
                                control.BackColor = e.BackColor;
                            }

                            if (control.ForeColor != e.TextColor)
                            {
                                control.ForeColor = e.TextColor;
                            }
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// Follows the same pattern for captions. The name gets the "_Label" suffix used in
        /// AddMTCPanel, and only a Label found under that name takes the new text color.
        /// </summary>
        private void DataHelper_ControlLabelColorChanged(object sender, ControlLabelColorEventArgs e)
        {
            Invoke(new Action(() =>
            {
                Settings_item S = (Settings_item)BSource.Current;

                if (S == null || S.StrategyControls == null)
                {
                    return;
                }

                string label_name = $"{e.ControlName}_Label";

                if (S.id == e.Id)
                {
                    var filters = MTC_Panel.Controls.Find(label_name, true);

                    if (filters.Length > 0)
                    {
                        Control control = filters.First();

                        if (control is Label && control.ForeColor != e.LabelColor)
                        {
                            control.ForeColor = e.LabelColor;
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// Обработчик смены вкладки
        /// Необходимо при показе вкладки «МТС» чтобы картинка обновлялась
        /// </summary>
        private void Options_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only switching to the MtsOptions tab triggers PisitionCorrect; other tabs do nothing
            // here.
            if (Options.SelectedTab == MtsOptions)
            {
                PisitionCorrect();
            }
        }
    }
}
