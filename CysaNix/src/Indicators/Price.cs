/*
 * Defines the price-chart indicator as a set of named curves, a dictionary of user input controls,
 * and many nested condition classes. Each condition tests one rule against candles, current-trade
 * parameters or the order book, and returns true when the rule holds. Every condition lists
 * control keys in its Fields array, and GetResult reads the entered values back through
 * P.getControlValue with those same keys, so keys must match the ones registered in GetControls.
 * Candle data is read either as P.IND[bar][curve], where the curve index follows the order of
 * names added in the constructor, or as P.CANDLE[bar] with named properties. Several conditions
 * keep private fields between calls, such as a resolved first-bar price, a last tracked level or a
 * timed history of samples, so those rules only work when the same instance is evaluated
 * repeatedly.
 */
using StrategyInterface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CysaNix.Indicators
{
    // ==========================================================================================
    // Условия на основе графика цены
    // ==========================================================================================
    public class Price : ConditionOfindicatorBase, IConditionOfindicator
    {
        /// <summary>
        /// The order of these Add calls fixes the curve indexes the conditions use on P.IND: 0 is
        /// read as open, 1 as high, 2 as low, 3 as close and 4 as volume. For example, cond_1
        /// compares P.IND[i][3] with P.IND[i][0]. Inserting or reordering a name here would shift
        /// every such index without any compile error.
        /// </summary>
        public Price() : base(IndicatorType.Price)
        {
            NamesCurves.Add("OPEN"); // [ 0 ]
            NamesCurves.Add("HIGH"); // [ 1 ]
            NamesCurves.Add("LOW"); // [ 2 ]
            NamesCurves.Add("CLOSE"); // [ 3 ]
            NamesCurves.Add("VOLUME"); // [ 4 ]
        }

        // Текстбокс для идентификатора графика цены ( номер свечи которого = 0)
        public override S_GraphID_TextBox GetIndGraphID()
        {
            // Builds the text box for the chart identifier with "PRICE" as its default text.
            // IndType is the value the constructor passed to the base, IndicatorType.Price.
            return new S_GraphID_TextBox(IndType, "Идентификатор графика цены:", "PRICE");
        }

        // Словарь полей для условий
        public override Dictionary<string, S_Control> GetControls()
        {
            // Each key added below is a name that some condition's Fields array lists and that its
            // GetResult passes to P.getControlValue, so renaming a key means renaming it in both
            // places. The bracketed numbers above groups are the IDs of the conditions that read
            // those controls. Combo boxes are read back as an int selected index, so the order of
            // Items matters: index 0 of a "Да"/"Нет" list is treated as yes by the conditions.
            var Controls = new Dictionary<string, S_Control>();

            // [ 1 ], [ 2 ]
            Controls.Add("Offset", new S_TextBox
            {
                LabelText = "Отступ от цены открытия свечи (пункты):",
                Text = "0",
                ValueType = TextBoxValueType.Decimal,
                Width = 60
            });

            Controls.Add("Level_of_resistance", new S_TextBox
            {
                LabelText = "Уровень сопротивления:",
                Text = "0",
                ValueType = TextBoxValueType.Decimal,
                Width = 60
            });
            Controls.Add("Level_of_support", new S_TextBox
            {
                LabelText = "Уровень поддержки:",
                Text = "0",
                ValueType = TextBoxValueType.Decimal,
                Width = 60
            });

            // [ 7 ], [ 8 ], [ 15 ], [ 16 ], [ 17 ], [ 18 ]
            Controls.Add("Level_of_price", new S_TextBox
            {
                LabelText = "Ценовой уровень:",
                Text = "0",
                ValueType = TextBoxValueType.Decimal,
                Width = 60
            });

            Controls.Add("Level_of_price_2", new S_TextBox
            {
                LabelText = "Ценовой уровень [2]:",
                Text = "0",
                ValueType = TextBoxValueType.Decimal,
                Width = 60
            });

            // [ 7 ], [ 8 ], [ 15 ], [ 16 ], [ 17 ], [ 18 ]
            Controls.Add("Level_of_price_step", new S_TextBox
            {
                LabelText = "Шаг ценового уровня (пункты):",
                Text = "0",
                ValueType = TextBoxValueType.Decimal,
                Width = 60
            });

            // [ 13 ], [ 14 ]
            Controls.Add("Rise_delta_price_pips", new S_TextBox
            {
                LabelText = "Ускорение цены (пункты):",
                Text = "0",
                ValueType = TextBoxValueType.Decimal,
                Width = 60
            });
            // [ 13 ], [ 14 ]
            Controls.Add("Rise_delta_price_time", new S_NumericUpDown
            {
                LabelText = "Время ускорения (секунды):",
                Width = 60,
                Value = 1,
                Min = 1,
                Max = 28800,
                Increment = 1
            });

            // [ 9 ], [ 10 ], [ 11 ], [ 12 ]
            Controls.Add("First_bar_close_price_step", new S_TextBox
            {
                LabelText = "Шаг цены закрытия 1-го бара (пункты):",
                Text = "0",
                ValueType = TextBoxValueType.Decimal,
                Width = 60
            });

            // [ 11 ], [ 12 ]
            Controls.Add("First_bar_close_use_zero", new S_ComboBox
            {
                LabelText = "Цена закрытия 1-го бара = уровень:",
                Width = 112,
                Items = new string[] { "Да", "Нет" },
                SelectedItem = 0,
                AllowEdit = false
            });

            // [ 9 ], [ 10 ]
            Controls.Add("First_bar_opentime", new S_DateTimePicker
            {
                LabelText = "Время открытия первого бара (закр. бара):",
                Width = 72,
                Format = DTPickerFormat.Time,
                Value = new DateTime(2000, 1, 1, 10, 0, 0), // стартовое время торговой сессии
                MinDate = new DateTime(2000, 1, 1, 10, 0, 0), // стартовое время торговой сессии
                MaxDate = new DateTime(2000, 1, 1, 23, 50, 0)  // конец торговой сессии (с учетом озонирования 10-00 до 18-45 и 19-00 до 23-50)
            });

            // [ 19 ], [ 20 ], [ 21 ], [ 22 ]
            Controls.Add("Base_start_price", new S_ComboBox
            {
                LabelText = "(База) Цена отсчета:",
                Width = 112,
                Items = new string[] { "Открытие бара", "Откр. сессии", "Закр. пред. сессии", "Произв. значение" },
                SelectedItem = 0,
                AllowEdit = false
            });
            // Read by conditions 19–22 only when Base_start_price is index 3. The text then
            // becomes the base price itself, and a value of 0 or below makes those conditions log
            // an error and return false.
            Controls.Add("Base_random_value", new S_TextBox
            {
                LabelText = "(База) Произвольное значение:",
                Text = "0",
                ValueType = TextBoxValueType.Decimal,
                Width = 60
            });
            // Index 0 (Пункты) makes conditions 19–22 add or subtract the delta as an absolute
            // price amount. Index 1 (Проценты) scales the base by (1 ± delta/100). Example with
            // base 250 and delta 2 for an upward rule: points give 252, percent gives 250 × 1.02 =
            // 255.
            Controls.Add("Base_delta_units", new S_ComboBox
            {
                LabelText = "(База) Единицы измерения дельты:",
                Width = 112,
                Items = new string[] { "Пункты", "Проценты" },
                SelectedItem = 0,
                AllowEdit = false
            });
            // Read by conditions 19 and 20. Conditions 21 and 22 read Base_delta_close instead, so
            // the opening and closing rules can use different distances from the same base price.
            Controls.Add("Base_delta_open", new S_TextBox
            {
                LabelText = "(База) Дельта открытия позиции:",
                Text = "0",
                ValueType = TextBoxValueType.Decimal,
                Width = 60
            });
            // Counterpart of Base_delta_open, read by conditions 21 and 22 with the same choice of
            // units from Base_delta_units.
            Controls.Add("Base_delta_close", new S_TextBox
            {
                LabelText = "(База) Дельта закрытия позиции:",
                Text = "0",
                ValueType = TextBoxValueType.Decimal,
                Width = 60
            });

            // [ 19 ], [ 20 ], [ 21 ], [ 22 ]
            Controls.Add("Base_bar_bytime", new S_ComboBox
            {
                LabelText = "(База) Котировки бара в заданное время:",
                Width = 112,
                Items = new string[] { "Нет", "Да" },
                SelectedItem = 0,
                AllowEdit = false
            });

            // [ 19 ], [ 20 ], [ 21 ], [ 22 ]
            Controls.Add("Base_bar_opentime", new S_DateTimePicker
            {
                LabelText = "(База) Время открытия бара:",
                Width = 72,
                Format = DTPickerFormat.Time,
                Value = new DateTime(2000, 1, 1, 10, 0, 0), // стартовое время торговой сессии
                MinDate = new DateTime(2000, 1, 1, 10, 0, 0), // стартовое время торговой сессии
                MaxDate = new DateTime(2000, 1, 1, 23, 50, 0)  // конец торговой сессии (с учетом озонирования 10-00 до 18-45 и 19-00 до 23-50)
            });

            // [ 9 ], [ 10 ]
            Controls.Add("First_bar_close_price_level", new S_ComboBox
            {
                LabelText = "Цена 1-го бара как уровень (закр. бара):",
                Width = 60,
                Items = new string[] { "Да", "Нет" },
                SelectedItem = 0,
                AllowEdit = false
            });

            // [ 9 ], [ 10 ]
            Controls.Add("Number_of_steps", new S_NumericUpDown
            {
                LabelText = "Число шагов от закр. вверх/вниз общее:",
                Width = 60,
                Value = 100,
                Min = 0,
                Max = 1000,
                Increment = 2
            });

            // [ 9 ], [ 10 ]
            Controls.Add("Pips_open", new S_TextBox
            {
                LabelText = "Пункты для открытия по PRICE (закр. бара):",
                Text = "0",
                ValueType = TextBoxValueType.Decimal,
                Width = 60
            });

            // [ 9 ], [ 10 ]
            Controls.Add("Pips_close", new S_TextBox
            {
                LabelText = "Пункты для закрытия по PRICE (закр. бара):",
                Text = "0",
                ValueType = TextBoxValueType.Decimal,
                Width = 60
            });

            // [ 25 ]
            Controls.Add("Sec_before_bar_closing", new S_NumericUpDown
            {
                LabelText = "Закрытие за N сек до закрытия бара:",
                Width = 80,
                Value = 0,
                Min = 0,
                Max = 43200,
                Increment = 1
            });

            Controls.Add("Volume_max", new S_NumericUpDown
            {
                LabelText = "Максимальный объем свечи:",
                Width = 80,
                Value = 0,
                Min = 0,
                Max = 9999999,
                Increment = 1
            });

            Controls.Add("Volume_min", new S_NumericUpDown
            {
                LabelText = "Минимальный объем свечи:",
                Width = 80,
                Value = 0,
                Min = 0,
                Max = 9999999,
                Increment = 1
            });

            // [ 27 ], [ 29 ]
            Controls.Add("Volume_perc", new S_NumericUpDown
            {
                LabelText = "Коэффициент объемов свечи в %:",
                Width = 80,
                Value = 0,
                Min = 0,
                Max = 1000,
                Increment = 1,
                DecimalPlaces = 2
            });

            // [ 31 ]
            Controls.Add("Volume_change_value", new S_NumericUpDown
            {
                LabelText = "Изменение оборота:",
                Width = 60,
                Value = 1,
                Min = 1,
                Max = 9999999,
                Increment = 1
            });
            // Window length in seconds for condition 31. The traded quantity must grow by more
            // than Volume_change_value across this many seconds. The minimum of 1 keeps the
            // trimming cut-off strictly before the current sample.
            Controls.Add("Volume_change_time", new S_NumericUpDown
            {
                LabelText = "Время изменения оборота (секунды):",
                Width = 60,
                Value = 1,
                Min = 1,
                Max = 28800,
                Increment = 1
            });

            // [ 33 ], [ 34 ], [ 35 ], [ 36 ]
            Controls.Add("NumContr_value", new S_NumericUpDown
            {
                LabelText = "Лимит откр.позиций:",
                Width = 60,
                Value = 1,
                Min = 1,
                Max = 9999999,
                Increment = 1
            });
            // Threshold for conditions 33 and 34. The change in open positions over the window
            // must exceed it strictly, so with the default 1 a change of exactly 1 does not fire,
            // while a change of 2 does.
            Controls.Add("NumContr_change_value", new S_NumericUpDown
            {
                LabelText = "Изменение откр.позиций:",
                Width = 60,
                Value = 1,
                Min = 1,
                Max = 9999999,
                Increment = 1
            });
            // Window in seconds for conditions 33 and 34. Its cap of 28800 seconds, eight hours,
            // matches the other time-window controls in this dictionary.
            Controls.Add("NumContr_change_time", new S_NumericUpDown
            {
                LabelText = "Время изменения откр.позиций (секунды):",
                Width = 60,
                Value = 1,
                Min = 1,
                Max = 28800,
                Increment = 1
            });

            // [ 39 ], [ 40 ]
            Controls.Add("DOM_rows", new S_NumericUpDown
            {
                LabelText = "Число первых строк стакана:",
                Width = 60,
                Value = 1,
                Min = 1,
                Max = 80,
                Increment = 1
            });

            // [ 41 ], [ 42 ]
            Controls.Add("DOM_steps", new S_NumericUpDown
            {
                LabelText = "Число шагов цены стакана:",
                Width = 60,
                Value = 0,
                Min = 0,
                Max = 999,
                Increment = 1
            });

            // [ 39 ], [ 40 ], [ 41 ], [ 42 ]
            Controls.Add("DOM_volume", new S_NumericUpDown
            {
                LabelText = "Сумма объемов первых строк стакана:",
                Width = 60,
                Value = 100,
                Min = 1,
                Max = 9999999,
                Increment = 1
            });

            // [ 37 ], [ 38 ]
            Controls.Add("Spread_value", new S_TextBox
            {
                LabelText = "Спрэд между предложением и спросом:",
                Text = "0",
                ValueType = TextBoxValueType.Decimal,
                Width = 60
            });

            // [ 37 ], [ 38 ]
            Controls.Add("Spread_units", new S_ComboBox
            {
                LabelText = "Единицы измерения спрэда:",
                Width = 60,
                Items = new string[] { "Проценты", "Пунткы" },
                SelectedItem = 0,
                AllowEdit = false
            });

            // A new dictionary holding default values is built on every call. Nothing entered
            // earlier is kept here.
            return Controls;
        }

        // Проверка полей на корректность значений
        public override bool CheckData(ConditionIndParam P, out string Error)
        {
            // Returns the overload's result unchanged and passes the Error message straight
            // through to the caller.
            return CheckData(P, out Error, true); // проверить значения всех полей на корректность
        }

        // ========================================================================================
        // Условия
        // ========================================================================================

        // Цена закрытия больше цены открытия на заданный отступ в пунктах
        public class cond_1 : IndCondition
        {
            /// <summary>
            /// The last base argument is one past the deepest bar offset that GetResult reads. Only
            /// bar CandleIndex is read here, so it is CandleIndex + 1.
            /// </summary>
            public cond_1(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 1)
            {
                ID = 1;
                Name = "Цена закрытия больше цены открытия (свеча белая) на заданный отступ в пунктах";
                // GetResult reads fixed curve indexes (open and close), so the CurveIndex supplied
                // to the constructor plays no part in the result.
                CurveSelection = false;
                // Names the single control this rule shows. It must match a key registered in
                // GetControls and the key read in GetResult.
                Fields = new string[] { "Offset" };
                Description = "CLOSE[ i ] > OPEN[ i ] + Отступ";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                var offset = toDecimal(P.getControlValue<string>("Offset")); // значение пунктов отступа
                // Curve 3 is the close and curve 0 the open. Example: open 100.0 and offset 2
                // require a close above 102.0. A close of exactly 102.0 fails because the exit
                // test uses <=. A negative offset lets a slightly black candle pass: with offset
                // −1 a close of 99.5 against an open of 100 returns true.
                if (P.IND[CandleIndex][3] <= P.IND[CandleIndex][0] + offset)
                    return false; // выйти

                return true;
            }
        }

        // Цена закрытия меньше цены открытия на заданный отступ в пунктах
        public class cond_2 : IndCondition
        {
            /// <summary>
            /// Same layout as cond_1: only bar CandleIndex is read, so the last base argument is
            /// CandleIndex + 1.
            /// </summary>
            public cond_2(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 1)
            {
                ID = 2;
                Name = "Цена закрытия меньше цены открытия (свеча черная) на заданный отступ в пунктах";
                CurveSelection = false;
                Fields = new string[] { "Offset" };
                Description = "CLOSE[ i ] < OPEN[ i ] - Отступ";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                var offset = toDecimal(P.getControlValue<string>("Offset")); // значение пунктов отступа
                // Mirror of cond_1. Open 100.0 with offset 2 requires a close below 98.0, and a
                // close equal to 98.0 fails because the exit test is >=.
                if (P.IND[CandleIndex][3] >= P.IND[CandleIndex][0] - offset)
                    return false; // выйти

                return true;
            }
        }

        // Формация свечей 'Просвет в облаках' (Piercing line)
        public class cond_3 : IndCondition
        {
            /// <summary>
            /// Reads bars CandleIndex through CandleIndex + 2, so the last base argument is
            /// CandleIndex + 3.
            /// </summary>
            public cond_3(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 3)
            {
                ID = 3;
                Name = "Формация свечей 'Просвет в облаках'";
                CurveSelection = false;
                Fields = new string[] { };
                Description = "Точное выполнение условий для 'Просвет в облаках'";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                // Each test is a reason to reject, and the pattern holds only if none fires.
                // Together they require these things: the current bar closes above its open; it
                // opens below the previous close and closes below the previous open, but above the
                // midpoint of the previous open and close, which forces the previous bar to be
                // black; and the previous bar has a lower low and a lower close than the bar
                // before it. Example: previous O=110 C=100 and current O=98 C=106 pass the body
                // tests, since 105 < 106 < 110.
                if ((P.IND[CandleIndex][3] <= P.IND[CandleIndex][0]) ||
                    (P.IND[CandleIndex][3] >= P.IND[CandleIndex + 1][0]) ||
                    (P.IND[CandleIndex][0] >= P.IND[CandleIndex + 1][3]) ||
                    (P.IND[CandleIndex][3] <= (P.IND[CandleIndex + 1][3] + P.IND[CandleIndex + 1][0]) / 2) ||
                    (P.IND[CandleIndex][3] >= P.IND[CandleIndex + 1][0]) ||
                    (P.IND[CandleIndex + 1][2] >= P.IND[CandleIndex + 2][2]) ||
                    (P.IND[CandleIndex + 1][3] >= P.IND[CandleIndex + 2][3]))
                    return false; // выйти

                return true;
            }
        }

        // Формация свечей 'Темные облака' (Dark Cloud)
        public class cond_4 : IndCondition
        {
            /// <summary>
            /// Reads bars CandleIndex through CandleIndex + 2, so the last base argument is
            /// CandleIndex + 3.
            /// </summary>
            public cond_4(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 3)
            {
                ID = 4;
                Name = "Формация свечей 'Темные облака' (Dark Cloud)";
                CurveSelection = false;
                Fields = new string[] { };
                Description = "Точное выполнение условий для 'Темные облака'";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                // Rejects unless all of these hold: the current bar closes below its open; the
                // previous bar closes above its open; the current bar opens above the previous
                // close; it closes below the midpoint of the previous body but still above the
                // previous open; and the previous bar has a higher high and a higher close than
                // the bar before it. Example: previous O=100 C=110 and current O=112 C=104 pass,
                // since 100 < 104 < 105.
                if ((P.IND[CandleIndex][3] >= P.IND[CandleIndex][0]) ||
                    (P.IND[CandleIndex + 1][3] <= P.IND[CandleIndex + 1][0]) ||
                    (P.IND[CandleIndex][0] <= P.IND[CandleIndex + 1][3]) ||
                    (P.IND[CandleIndex][3] >= (P.IND[CandleIndex + 1][3] + P.IND[CandleIndex + 1][0]) / 2) ||
                    (P.IND[CandleIndex][3] <= P.IND[CandleIndex + 1][0]) ||
                    (P.IND[CandleIndex + 1][1] <= P.IND[CandleIndex + 2][1]) ||
                    (P.IND[CandleIndex + 1][3] <= P.IND[CandleIndex + 2][3]))
                    return false; // выйти

                return true;
            }
        }

        // Формация свечей 'Утренняя звезда' (Morning star)
        public class cond_5 : IndCondition
        {
            /// <summary>
            /// Reads bars CandleIndex through CandleIndex + 3, so the last base argument is
            /// CandleIndex + 4.
            /// </summary>
            public cond_5(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 4)
            {
                ID = 5;
                Name = "Формация свечей 'Утренняя звезда' (Morning star)";
                CurveSelection = false;
                Fields = new string[] { };
                Description = "Точное выполнение условий для 'Утренняя звезда'";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                // Three-bar pattern: the newest bar is at CandleIndex, the small middle bar at +1
                // and the first bar at +2. It rejects unless all of these hold: +2 is black and
                // the current bar is white; the middle body, measured as |close − open|, is
                // smaller than both outer bodies; the top of the middle body is below both the
                // current open and the close of +2; the current open is below the close of +2 and
                // the current close is below the open of +2; and bar +2 has a lower low and a
                // lower close than bar +3.
                if ((P.IND[CandleIndex][3] <= P.IND[CandleIndex][0]) ||
                    (P.IND[CandleIndex + 2][3] >= P.IND[CandleIndex + 2][0]) ||
                    (Math.Abs(P.IND[CandleIndex + 1][3] - P.IND[CandleIndex + 1][0]) >= Math.Abs(P.IND[CandleIndex][3] - P.IND[CandleIndex][0])) ||
                    (Math.Abs(P.IND[CandleIndex + 1][3] - P.IND[CandleIndex + 1][0]) >= Math.Abs(P.IND[CandleIndex + 2][3] - P.IND[CandleIndex + 2][0])) ||
                    (Math.Max(P.IND[CandleIndex + 1][3], P.IND[CandleIndex + 1][0]) >= Math.Min(P.IND[CandleIndex][0], P.IND[CandleIndex + 2][3])) ||
                    (P.IND[CandleIndex][0] >= P.IND[CandleIndex + 2][3]) ||
                    (P.IND[CandleIndex][3] >= P.IND[CandleIndex + 2][0]) ||
                    (P.IND[CandleIndex + 2][2] >= P.IND[CandleIndex + 3][2]) ||
                    (P.IND[CandleIndex + 2][3] >= P.IND[CandleIndex + 3][3]))
                    return false; // выйти

                return true;
            }
        }

        // Формация свечей 'Вечерняя звезда' (Evening star)
        public class cond_6 : IndCondition
        {
            /// <summary>
            /// Reads bars CandleIndex through CandleIndex + 3, so the last base argument is
            /// CandleIndex + 4.
            /// </summary>
            public cond_6(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 4)
            {
                ID = 6;
                Name = "Формация свечей 'Вечерняя звезда' (Evening star)";
                CurveSelection = false;
                Fields = new string[] { };
                Description = "Точное выполнение условий для 'Вечерняя звезда'";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                // Mirror of cond_5. It rejects unless all of these hold: +2 is white and the
                // current bar is black; the middle body is smaller than both outer bodies; the
                // bottom of the middle body is above both the current open and the close of +2;
                // the current open is above the close of +2 and the current close is above the
                // open of +2; and bar +2 has a higher high and a higher close than bar +3.
                if ((P.IND[CandleIndex][3] >= P.IND[CandleIndex][0]) ||
                    (P.IND[CandleIndex + 2][3] <= P.IND[CandleIndex + 2][0]) ||
                    (Math.Abs(P.IND[CandleIndex + 1][3] - P.IND[CandleIndex + 1][0]) >= Math.Abs(P.IND[CandleIndex][3] - P.IND[CandleIndex][0])) ||
                    (Math.Abs(P.IND[CandleIndex + 1][3] - P.IND[CandleIndex + 1][0]) >= Math.Abs(P.IND[CandleIndex + 2][3] - P.IND[CandleIndex + 2][0])) ||
                    (Math.Min(P.IND[CandleIndex + 1][3], P.IND[CandleIndex + 1][0]) <= Math.Max(P.IND[CandleIndex][0], P.IND[CandleIndex + 2][3])) ||
                    (P.IND[CandleIndex][0] <= P.IND[CandleIndex + 2][3]) ||
                    (P.IND[CandleIndex][3] <= P.IND[CandleIndex + 2][0]) ||
                    (P.IND[CandleIndex + 2][1] <= P.IND[CandleIndex + 3][1]) ||
                    (P.IND[CandleIndex + 2][3] <= P.IND[CandleIndex + 3][3]))
                    return false; // выйти

                return true;
            }
        }

        // Цена закрытия бара пересекла ценовой уровень с шагом снизу вверх
        public class cond_7 : IndCondition
        {
            /// <summary>
            /// Reads bars CandleIndex and CandleIndex + 1, so the last base argument is CandleIndex
            /// + 2.
            /// </summary>
            public cond_7(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 2)
            {
                ID = 7;
                Name = "Цена пересекла ценовой уровень снизу вверх с шагом";
                CurveSelection = false;
                Fields = new string[] { "Level_of_price", "Level_of_price_step" };
                Description = "CLOSE[ i ] > Текущий уровень 'И' CLOSE[ i+1 ] < Текущий уровень. Текущий уровень рассчитывается сложением/вычитанием Ценового уровня с n количеством Шагов уровня.";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                // Level_of_price must be positive. The control's default of 0, or any negative
                // value, is logged as an error on every call, and the rule never fires.
                var level_of_price = toDecimal(P.getControlValue<string>("Level_of_price")); // первоначальный ценовой уровень
                if (level_of_price <= 0)
                {
                    P.Log.Error("Некорректное значение ценового уровня");
                    return false;
                }

                // A step of 0 or less skips the block below and leaves both levels equal to
                // Level_of_price, so the rule reduces to crossing one fixed level.
                var steps_price = toDecimal(P.getControlValue<string>("Level_of_price_step")); // шаг ценового уровня
                var last_price_level_low = level_of_price; // ценовой уровень снизу
                var last_price_level_up = level_of_price; // ценовой уровень сверху

                if (steps_price > 0)
                {
                    // Both grid values are recomputed from the current close on every call, so
                    // cond_7 keeps no state between calls.
                    var curr_price = P.CANDLE[CandleIndex].Close; // текущая цена закрытия

                    // определить сколько умещается шагов steps от первоначального ценового уровня до цены закрытия curr_price
                    var number_of_steps = Math.Floor(Math.Abs(curr_price - level_of_price) / steps_price);

                    // Example with level 100 and step 5. A close of 112 gives floor(12/5) = 2
                    // steps, so low = 110 and up = 115. A close of 88 gives low = 90 and up = 85.
                    // In the falling case "up" lies below "low". Either way, one of the two values
                    // is the grid line just under the close, which is the one the upward tests can
                    // match. A close exactly on the level takes neither branch.
                    if (curr_price > level_of_price) // рост
                    {
                        last_price_level_low = level_of_price + number_of_steps * steps_price; // ценовой уровень снизу
                        last_price_level_up = level_of_price + (number_of_steps + 1) * steps_price; // ценовой уровень сверху
                    }
                    else if (curr_price < level_of_price) // падение
                    {
                        last_price_level_low = level_of_price - number_of_steps * steps_price; // ценовой уровень снизу
                        last_price_level_up = level_of_price - (number_of_steps + 1) * steps_price; // ценовой уровень сверху
                    }
                }

                // A crossing is reported when the close is above the level and at least one of
                // these is at or below it: the previous close, the previous open, the current open
                // or the current low. A bar whose low alone dipped to the level therefore counts,
                // not only a close-to-close cross. Example: level 110, previous close 111, current
                // open 112, low 109.5 and close 113 give true through the low.
                if (P.CANDLE[CandleIndex].Close > last_price_level_low)
                {
                    if (!(P.CANDLE[CandleIndex + 1].Close > last_price_level_low) ||
                        !(P.CANDLE[CandleIndex + 1].Open > last_price_level_low) ||
                        !(P.CANDLE[CandleIndex].Open > last_price_level_low) ||
                        !(P.CANDLE[CandleIndex].Low > last_price_level_low))
                    {
                        return true;
                    }
                }

                // Same test against the second grid value. With level 100, step 5 and close 88,
                // the first test against 90 fails because 88 is not above 90, and this one checks
                // 85.
                if (P.CANDLE[CandleIndex].Close > last_price_level_up)
                {
                    if (!(P.CANDLE[CandleIndex + 1].Close > last_price_level_up) ||
                        !(P.CANDLE[CandleIndex + 1].Open > last_price_level_up) ||
                        !(P.CANDLE[CandleIndex].Open > last_price_level_up) ||
                        !(P.CANDLE[CandleIndex].Low > last_price_level_up))
                    {
                        return true;
                    }
                }

                // Reached when the close is above neither value, or when the previous bar and the
                // current open and low all stayed above whichever value the close exceeds.
                return false;
            }
        }

        // Цена закрытия бара пересекла ценовой уровень с шагом сверху вниз
        public class cond_8 : IndCondition
        {
            /// <summary>
            /// Reads bars CandleIndex and CandleIndex + 1, so the last base argument is CandleIndex
            /// + 2.
            /// </summary>
            public cond_8(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 2)
            {
                ID = 8;
                Name = "Цена пересекла ценовой уровень сверху вниз с шагом";
                CurveSelection = false;
                Fields = new string[] { "Level_of_price", "Level_of_price_step" };
                Description = "CLOSE[ i ] < Текущий уровень 'И' CLOSE[ i+1 ] > Текущий уровень. Текущий уровень рассчитывается сложением/вычитанием Ценового уровня с n количеством Шагов уровня.";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                var level_of_price = toDecimal(P.getControlValue<string>("Level_of_price")); // первоначальный ценовой уровень
                if (level_of_price <= 0)
                {
                    P.Log.Error("Некорректное значение ценового уровня");
                    return false;
                }

                var steps_price = toDecimal(P.getControlValue<string>("Level_of_price_step")); // шаг ценового уровня
                var last_price_level_low = level_of_price; // ценовой уровень снизу
                var last_price_level_up = level_of_price; // ценовой уровень сверху

                // As in cond_7, both values are rebuilt from the current close on each call. With
                // level 100 and step 5, a close of 112 gives 110 and 115, and a close of 88 gives
                // 90 and 85.
                if (steps_price > 0)
                {
                    var curr_price = P.CANDLE[CandleIndex].Close; // текущая цена закрытия

                    // определить сколько умещается шагов steps от первоначального ценового уровня до цены закрытия curr_price
                    var number_of_steps = Math.Floor(Math.Abs(curr_price - level_of_price) / steps_price);

                    if (curr_price > level_of_price) // рост
                    {
                        last_price_level_low = level_of_price + number_of_steps * steps_price; // ценовой уровень снизу
                        last_price_level_up = level_of_price + (number_of_steps + 1) * steps_price; // ценовой уровень сверху
                    }
                    else if (curr_price < level_of_price) // падение
                    {
                        last_price_level_low = level_of_price - number_of_steps * steps_price; // ценовой уровень снизу
                        last_price_level_up = level_of_price - (number_of_steps + 1) * steps_price; // ценовой уровень сверху
                    }
                }

                // Mirror of cond_7: the close must be below the level while the previous close,
                // the previous open, the current open or the current high is at or above it. For a
                // falling close, this first value is the grid line just above it; for example, 88
                // is tested against 90.
                if (P.CANDLE[CandleIndex].Close < last_price_level_low)
                {
                    if (!(P.CANDLE[CandleIndex + 1].Close < last_price_level_low) ||
                        !(P.CANDLE[CandleIndex + 1].Open < last_price_level_low) ||
                        !(P.CANDLE[CandleIndex].Open < last_price_level_low) ||
                        !(P.CANDLE[CandleIndex].High < last_price_level_low))
                    {
                        return true;
                    }
                }

                // For a rising close, the line above it is this second value: 112 is tested
                // against 115, while the first test against 110 fails.
                if (P.CANDLE[CandleIndex].Close < last_price_level_up)
                {
                    if (!(P.CANDLE[CandleIndex + 1].Close < last_price_level_up) ||
                        !(P.CANDLE[CandleIndex + 1].Open < last_price_level_up) ||
                        !(P.CANDLE[CandleIndex].Open < last_price_level_up) ||
                        !(P.CANDLE[CandleIndex].High < last_price_level_up))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        // Цена закрытия бара больше цены закрытия первого бара торговой сессии с шагом и уровнями и касанием ценового уровня снизу вверх
        public class cond_9 : IndCondition
        {
            /// <summary>
            /// Resolved once per instance. A value of 0 means not yet found, a positive value is
            /// the close of the session's first bar, and −1 marks a failed history lookup.
            /// Resolution only runs while the value is 0, so −1 is never retried. The later &gt; 0
            /// guard then keeps last_price_level at 0, and the rule returns false from then on.
            /// </summary>
            private decimal first_bar_close_price; // цена закрытия первого бара торговой сессии
            /// <summary>
            /// Set once the starting level has been derived from the first-bar close and the
            /// current close. It is cleared whenever last_price_level is not positive, so the next
            /// call derives the level again.
            /// </summary>
            private bool firts_start = false; // первый ценовой уровень
            /// <summary>
            /// The grid line the tracking has reached. After its first derivation it moves by at
            /// most one step per call, driven by the candle's high and low.
            /// </summary>
            private decimal last_price_level = 0; // последний зафиксированный ценовой уровень
            /// <summary>
            /// Prefix added to every log line this condition writes, so its messages can be told
            /// apart from those of cond_10, which uses its own prefix.
            /// </summary>
            private string sn = "(Price > Уровня) ";

            public cond_9(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 2)
            {
                ID = 9;
                Name = "Цена больше цены закрытия первого бара торговой сессии с шагом и касанием уровня";
                CurveSelection = false;
                // Six controls: the first-bar time, the grid step, the two offsets, the total step
                // count (halved in GetResult) and the "Да"/"Нет" choice of counting the first-bar
                // close itself as a level.
                Fields = new string[] { "First_bar_opentime", "First_bar_close_price_step", "Pips_open", "Pips_close", "Number_of_steps", "First_bar_close_price_level" };
                Description = "CLOSE[ i ] > текущий уровень. Текущий уровень рассчитывается сложением/вычитанием CLOSE[первый бар сессии] с n/2 количеством Шагов уровня, а также касанием рассчетного уровня HIGH[ i ] или LOW[ i ].";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                // The timeframe is in minutes. A result of 0 means it could not be determined, and
                // the rule stops with an error.
                var timeframe = P.Helper.GetTimeFrame(P.CANDLE); // получить временной интервал графика цены, минуты
                if (timeframe == 0)
                {
                    P.Log.Error(sn + "Не удалось получить значение тайфрейма");
                    return false;
                }
                else
                {
                    // Bars of 1440 minutes or more are refused, because the time-of-day arithmetic
                    // below places the first bar and the history cut-off inside a single day.
                    if (timeframe >= 1440)
                    {
                        P.Log.Error(sn + "Стратегия не рассчитана на работу с дневными барами.");
                        return false;
                    }
                }

                // установить цену закрытия первого бара
                if (first_bar_close_price == 0)
                {
                    // Only the time of day of the picker value is used; its date part has no
                    // effect.
                    var openTime = P.getControlValue<DateTime>("First_bar_opentime").TimeOfDay; // заданное время открытия первого бара торговой сессии
                    var curr_hour = (decimal)openTime.Hours;
                    var curr_minute = (decimal)openTime.Minutes;

                    // привести текущее время в соответствие с таймфремом
                    curr_minute = Math.Floor(curr_minute / timeframe) * timeframe;
                    // Minutes are first floored to a multiple of the timeframe. For 2-hour and
                    // 4-hour bars, the hour is then floored too and the minutes are zeroed.
                    // Examples: 10:07 on 5-minute bars becomes 10:05, and on 60-minute bars 10:00.
                    // 11:30 on 120-minute bars becomes 10:00, and on 240-minute bars 8:00.
                    if (timeframe == 120)
                    {
                        curr_hour = Math.Floor(curr_hour / 2) * 2;
                        curr_minute = 0;
                    }
                    else if (timeframe == 240)
                    {
                        curr_hour = Math.Floor(curr_hour / 4) * 4;
                        curr_minute = 0;
                    }

                    // получить свечку из истории по заданному времени, только если стратегия успела пройти это время
                    var currTime = P.Data.getServerTime().TimeOfDay; // текущее время сервера, целые часы и минуты, 15:34
                    // The TimeSpan constructor accepts minutes above 59 and carries them into
                    // hours, so a first bar at 10:05 on 5-minute bars gives 10:15, two bars after
                    // it opens. Once server time is past that point, the bar is fetched from
                    // history by its start time. Before that, the code waits for CANDLE[1] to
                    // carry that hour and minute.
                    if (new TimeSpan((int)curr_hour, (int)curr_minute + (2 * timeframe), 0) < currTime)
                    {
                        // The lookup uses the rounded start time, not the raw picker value, so it
                        // asks for a bar that can exist on this timeframe.
                        var candle = IndicatorsHelper.getCandleByTime(P, new TimeSpan((int)curr_hour, (int)curr_minute, 0));
                        if (candle != null)
                        {
                            first_bar_close_price = candle.Close;
                            P.Log.WriteToLog(string.Format(sn + "Цена закрытия первого бара {0} из истории котировок, время первого бара {1}, временной интервал {2} минут", first_bar_close_price, candle.DateTime.TimeOfDay, timeframe));
                        }
                        else
                        {
                            // Storing −1 instead of leaving 0 stops this lookup from running again
                            // on later calls.
                            first_bar_close_price = -1;
                            P.Log.Error(sn + "Не удалось получить цену закрытия первого бара из истории котировок");
                        }
                    }
                    else
                    {
                        // получить стартовую цену закрытия первого бара
                        // закрытие первого бара в заданное время открытия часы.минуты
                        if (P.CANDLE[1].DateTime.Hour == curr_hour && P.CANDLE[1].DateTime.Minute == curr_minute)
                        {
                            // CANDLE[1] is matched by hour and minute only. Until the bar at index
                            // 1 has exactly that start time, the method returns false and tries
                            // again on the next call.
                            first_bar_close_price = P.CANDLE[1].Close;
                            P.Log.WriteToLog(sn + "Цена закрытия первого бара " + first_bar_close_price + ", время первого бара " + openTime + ", временной интервал " + timeframe + " минут");
                        }
                        else
                            return false;
                    }
                }

                // Math.Abs makes a negative step behave like the same positive step.
                var steps_price = Math.Abs(toDecimal(P.getControlValue<string>("First_bar_close_price_step"))); // шаг ценового уровня
                // Index 0 of the combo box is "Да", so true here means the first-bar close itself
                // is accepted as a signalling level.
                var price_as_level = P.getControlValue<int>("First_bar_close_price_level") == 0; // цена закрытия первого бара = ценовой уровень
                var pips_open = toDecimal(P.getControlValue<string>("Pips_open")); // отступ от уровня цены закрытия первого бара для открытия позиции
                var pips_close = toDecimal(P.getControlValue<string>("Pips_close")); // отступ от уровня цены закрытия первого бара для закрытия позиции
                // The control holds the total number of steps up and down together, so it is
                // halved and floored. The default 100 gives 50 steps on each side, and an odd
                // value such as 7 gives 3.
                var number_of_steps = Math.Floor(P.getControlValue<decimal>("Number_of_steps") / 2); // полное число шагов
                // The position size picks which offset applies further down: Pips_open when it is
                // 0, Pips_close otherwise.
                var number_of_contr = P.Data.getPosition().Quantity; // количество контрактов в позиции

                // если число количество шагов равно 0, то выйти
                if (!price_as_level && number_of_steps == 0)
                    return false;

                // The grid is bounded by the halved step count on both sides. Example: a first
                // close of 1000 with step 10 and 50 steps allows levels from 500 to 1500.
                var max_first_level = first_bar_close_price + (steps_price * number_of_steps); // максимальный ценовой уровень
                var min_first_level = first_bar_close_price - (steps_price * number_of_steps); // минимальный ценовой уровень

                // определить первоначальный максимальный ценовой уровень, только один раз в начале
                if (!firts_start && first_bar_close_price > 0)
                {
                    // Runs on the first call after the first-bar price is known, and again after a
                    // reset. The starting level is the grid line nearest the current close on the
                    // side toward the first-bar close. Example with first close 1000 and step 10:
                    // a current close of 1037 gives floor(37/10) × 10 = 30 and level 1030, while a
                    // close of 963 gives 970.
                    firts_start = true;

                    // определить шаг ближайшего ценового уровня от цены закрытия первого бара
                    var steps_to_nearest_level = 0m;
                    if (steps_price > 0)
                    {
                        // определить сколько умещается шагов steps от цены закрытия первого бара до цены закрытия текущего бара
                        steps_to_nearest_level = Math.Floor(Math.Abs(P.CANDLE[CandleIndex].Close - first_bar_close_price) / steps_price) * steps_price;

                        if (P.CANDLE[CandleIndex].Close > first_bar_close_price)
                            last_price_level = first_bar_close_price + steps_to_nearest_level;
                        else
                            last_price_level = first_bar_close_price - steps_to_nearest_level;
                    }
                    else
                    {
                        // With a step of 0, the only level is the first-bar close itself.
                        last_price_level = first_bar_close_price;
                    }

                    P.Log.WriteToLog(sn + "Цена последнего пересеченного ценового уровня = " + last_price_level + " [ CLOSE(" + CandleIndex + ")=" + P.CANDLE[CandleIndex].Close + " закр.первого.бара=" + first_bar_close_price + " шаг=" + steps_price + " число шагов=" + number_of_steps + " коэф.=" + steps_to_nearest_level + " пп_откр.=" + pips_open + " пп_закр.=" + pips_close + " макс.уровень=" + max_first_level + " мин.уровень=" + min_first_level + " ]");
                }

                // если текущий уровень равен 0, то выйти
                if (last_price_level <= 0)
                {
                    // Clearing firts_start lets the next call derive the level again. This path is
                    // also taken on every call once the first-bar price is −1, because no level is
                    // ever derived from it.
                    firts_start = false;
                    return false;
                }

                // определить ближайший цены закрытия так называемый последний пересеченный цены закрытия ценовой уровень
                if (P.CANDLE[CandleIndex].High >= last_price_level + Math.Abs(steps_price) && P.CANDLE[CandleIndex].Low > last_price_level)
                {
                    // The level moves up one step only when the bar's high reached the next line
                    // while its low stayed above the current one, so a bar straddling the current
                    // level leaves it alone. Example: level 1030, step 10, high 1041 and low 1032
                    // give 1040. Only one step is taken per call, even if the bar spans several
                    // lines.
                    var tmp = last_price_level + Math.Abs(steps_price);
                    // With a zero step, tmp equals the level, so nothing changes and nothing is
                    // logged.
                    if (tmp != last_price_level)
                    {
                        last_price_level = tmp;
                        P.Log.WriteToLog(sn + "Новый ценовой уровень (получен по HIGH) = " + last_price_level);
                    }
                }
                else if (P.CANDLE[CandleIndex].Low <= last_price_level - Math.Abs(steps_price) && P.CANDLE[CandleIndex].High < last_price_level)
                {
                    // Mirror of the upward move: the low reached the line below while the high
                    // stayed under the current level. Example: level 1030, step 10, low 1019 and
                    // high 1028 give 1020.
                    var tmp = last_price_level - Math.Abs(steps_price);
                    if (tmp != last_price_level)
                    {
                        last_price_level = tmp;
                        P.Log.WriteToLog(sn + "Новый ценовой уровень (получен по LOW) = " + last_price_level);
                    }
                }

                // если цена закрытия первого бара не используется как ценовой уровень и последний пересеченный ценовой уровень равен цене закрытия первого бара, то выйти из расчетов
                if (!price_as_level && last_price_level == first_bar_close_price)
                    return false;

                // Signals only while the tracked level lies inside the bounded grid. Outside it,
                // the method returns false however far the price runs.
                if ((min_first_level <= last_price_level && last_price_level <= max_first_level))
                {
                    if (number_of_contr == 0) // если позиция закрыта и открыта
                    {
                        // Example with level 1040 and Pips_open 3: with no position held, the
                        // close must exceed 1043.
                        if (P.CANDLE[CandleIndex].Close > last_price_level + pips_open) // движение вверх
                            return true;
                    }
                    else // если позиция существует
                    {
                        // With a position held, Pips_close is used instead. Pips_close 1 at level
                        // 1040 needs a close above 1041.
                        if (P.CANDLE[CandleIndex].Close > last_price_level + pips_close) // движение вверх
                            return true;
                    }
                }

                // Also reached when the close sits between the level and level plus the applicable
                // offset.
                return false;
            }
        }

        // Цена закрытия бара < цены закрытия первого бара торговой сессии под шагом и уровням и с касанием ценового уровня сверху вниз
        public class cond_10 : IndCondition
        {
            /// <summary>
            /// Same 0 / positive / −1 lifecycle as the matching field in cond_9. Each condition
            /// instance resolves and keeps its own copy.
            /// </summary>
            private decimal first_bar_close_price; // цена закрытия первого бара торговой сессии
            private bool firts_start = false; // первый ценовой уровень
            private decimal last_price_level = 0; // последний зафиксированный ценовой уровень
            private string sn = "(Price < Уровня) ";

            /// <summary>
            /// Same inputs as cond_9. The last base argument is CandleIndex + 2 here as well.
            /// </summary>
            public cond_10(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 2)
            {
                ID = 10;
                Name = "Цена меньше цены закрытия первого бара торговой сессии с шагом и касанием уровня";
                CurveSelection = false;
                Fields = new string[] { "First_bar_opentime", "First_bar_close_price_step", "Pips_open", "Pips_close", "Number_of_steps", "First_bar_close_price_level" };
                Description = "CLOSE[ i ] < текущий уровень. Текущий уровень рассчитывается сложением/вычитанием CLOSE[первый бар сессии] с n/2 количеством Шагов уровня, а также касанием рассчетного уровня HIGH[ i ] или LOW[ i ].";
            }

            /// <summary>
            /// Follows cond_9 step for step, including the timeframe checks, the time rounding, the
            /// grid bounds and the one-step level tracking by high and low. Only the final
            /// comparison differs: it asks for a close below the level minus the chosen offset.
            /// </summary>
            public override bool GetResult(ConditionIndParam P)
            {
                var timeframe = P.Helper.GetTimeFrame(P.CANDLE); // получить временной интервал графика цены, минуты
                if (timeframe == 0)
                {
                    P.Log.Error(sn + "Не удалось получить значение тайфрейма");
                    return false;
                }
                else
                {
                    if (timeframe >= 1440)
                    {
                        P.Log.Error(sn + "Стратегия не рассчитана на работу с дневными барами.");
                        return false;
                    }
                }

                // установить цену закрытия первого бара
                if (first_bar_close_price == 0)
                {
                    var openTime = P.getControlValue<DateTime>("First_bar_opentime").TimeOfDay; // заданное время открытия первого бара торговой сессии
                    var curr_hour = (decimal)openTime.Hours;
                    var curr_minute = (decimal)openTime.Minutes;

                    // привести текущее время в соответствие с таймфремом
                    curr_minute = Math.Floor(curr_minute / timeframe) * timeframe;
                    if (timeframe == 120)
                    {
                        curr_hour = Math.Floor(curr_hour / 2) * 2;
                        curr_minute = 0;
                    }
                    else if (timeframe == 240)
                    {
                        curr_hour = Math.Floor(curr_hour / 4) * 4;
                        curr_minute = 0;
                    }

                    // получить свечку из истории по заданному времени, только если стратегия успела пройти это время
                    var currTime = P.Data.getServerTime().TimeOfDay; // текущее время сервера, целые часы и минуты
                    // Same timing as cond_9: with a first bar at 10:05 on 5-minute bars, the
                    // history lookup starts once server time passes 10:15.
                    if (new TimeSpan((int)curr_hour, (int)curr_minute + (2 * timeframe), 0) < currTime)
                    {
                        var candle = IndicatorsHelper.getCandleByTime(P, new TimeSpan((int)curr_hour, (int)curr_minute, 0));
                        if (candle != null)
                        {
                            first_bar_close_price = candle.Close;
                            P.Log.WriteToLog(string.Format(sn + "Цена закрытия первого бара {0} из истории котировок, время первого бара {1}, временной интервал {2} минут", first_bar_close_price, candle.DateTime.TimeOfDay, timeframe));
                        }
                        else
                        {
                            first_bar_close_price = -1;
                            P.Log.Error(sn + "Не удалось получить цену закрытия первого бара из истории котировок");
                        }
                    }
                    else
                    {
                        // получить стартовую цену закрытия первого бара
                        // закрытие первого бара в заданное время открытия часы.минуты
                        if (P.CANDLE[1].DateTime.Hour == curr_hour && P.CANDLE[1].DateTime.Minute == curr_minute)
                        {
                            first_bar_close_price = P.CANDLE[1].Close;
                            P.Log.Error(sn + "Цена закрытия первого бара " + first_bar_close_price + ", время первого бара " + openTime + ", временной интервал " + timeframe + " минут");
                        }
                        else
                            return false;
                    }
                }

                // As in cond_9, the absolute value of the step is used, and a step of 0 pins the
                // level to the first-bar close.
                var steps_price = Math.Abs(toDecimal(P.getControlValue<string>("First_bar_close_price_step"))); // шаг ценового уровня
                var price_as_level = P.getControlValue<int>("First_bar_close_price_level") == 0; // цена закрытия первого бара = ценовой уровень
                var pips_open = toDecimal(P.getControlValue<string>("Pips_open")); // отступ от уровня цены закрытия первого бара для открытия позиции
                var pips_close = toDecimal(P.getControlValue<string>("Pips_close")); // отступ от уровня цены закрытия первого бара для закрытия позиции
                // The halved total; the default 100 gives 50 steps above and 50 below the
                // first-bar close.
                var number_of_steps = Math.Floor(P.getControlValue<decimal>("Number_of_steps") / 2); // полное число шагов
                var number_of_contr = P.Data.getPosition().Quantity; // количество контрактов в позиции

                // если число количество шагов равно 0, то выйти
                if (!price_as_level && number_of_steps == 0)
                    return false;

                var max_first_level = first_bar_close_price + (steps_price * number_of_steps); // максимальный ценовой уровень
                var min_first_level = first_bar_close_price - (steps_price * number_of_steps); // минимальный ценовой уровень

                // определить первоначальный максимальный ценовой уровень, только один раз в начале
                if (!firts_start && first_bar_close_price > 0)
                {
                    firts_start = true;

                    // определить шаг ближайшего ценового уровня от цены закрытия первого бара
                    var steps_to_nearest_level = 0m;
                    if (steps_price > 0)
                    {
                        // определить сколько умещается шагов steps_price от цены закрытия первого бара до цены закрытия текущего бара
                        steps_to_nearest_level = Math.Floor(Math.Abs(P.CANDLE[CandleIndex].Close - first_bar_close_price) / steps_price) * steps_price;

                        if (P.CANDLE[CandleIndex].Close > first_bar_close_price)
                            last_price_level = first_bar_close_price + steps_to_nearest_level;
                        else
                            last_price_level = first_bar_close_price - steps_to_nearest_level;
                    }
                    else
                    {
                        last_price_level = first_bar_close_price;
                    }

                    P.Log.WriteToLog(sn + "Цена последнего пересеченного ценового уровня = " + last_price_level + " [ CLOSE(" + CandleIndex + ")=" + P.CANDLE[CandleIndex].Close + " закр.первого.бара=" + first_bar_close_price + " шаг=" + steps_price + " число шагов=" + number_of_steps + " коэф.=" + steps_to_nearest_level + " пп_откр.=" + pips_open + " пп_закр.=" + pips_close + " макс.уровень=" + max_first_level + " мин.уровень=" + min_first_level + " ]");
                }

                // если текущий уровень равен 0, то выйти
                if (last_price_level <= 0)
                {
                    firts_start = false;
                    return false;
                }

                // определить ближайший цены закрытия так называемый последний пересеченный цены закрытия ценовой уровень
                if (P.CANDLE[CandleIndex].High >= last_price_level + Math.Abs(steps_price) && P.CANDLE[CandleIndex].Low > last_price_level)
                {
                    var tmp = last_price_level + Math.Abs(steps_price);
                    if (last_price_level != tmp)
                    {
                        last_price_level = tmp;
                        P.Log.WriteToLog(sn + "Новый ценовой уровень (получен по HIGH) = " + last_price_level);
                    }
                }
                else if (P.CANDLE[CandleIndex].Low <= last_price_level - Math.Abs(steps_price) && P.CANDLE[CandleIndex].High < last_price_level)
                {
                    var tmp = last_price_level - Math.Abs(steps_price);
                    if (last_price_level != tmp)
                    {
                        last_price_level = tmp;
                        P.Log.WriteToLog(sn + "Новый ценовой уровень (получен по LOW) = " + last_price_level);
                    }
                }

                // если цена закрытия первого бара не используется как ценовой уровень и последний пересеченный ценовой уровень равен цене закрытия первого бара, то выйти из расчетов
                if (!price_as_level && last_price_level == first_bar_close_price)
                    return false;

                if ((min_first_level <= last_price_level && last_price_level <= max_first_level))
                {
                    // Position size picks the offset, as in cond_9: 0 contracts uses Pips_open,
                    // otherwise Pips_close.
                    if (number_of_contr == 0) // если позиция закрыта и открыта
                    {
                        // Example with level 1030 and Pips_open 3: with no position, the close
                        // must be below 1027.
                        if (P.CANDLE[CandleIndex].Close < last_price_level - pips_open) // движение вниз
                            return true;
                    }
                    else // если позиция существует
                    {
                        // Example with level 1030 and Pips_close 1: with a position held, the
                        // close must be below 1029.
                        if (P.CANDLE[CandleIndex].Close < last_price_level - pips_close) // движение вниз
                            return true;
                    }
                }

                return false;
            }
        }

        // Цена закрытия бара пересекла цену закрытия первого бара торговой сессии с шагом и уровнем цены закрытия первого бара снизу вверх
        public class cond_11 : IndCondition
        {
            /// <summary>
            /// Same 0 / positive / −1 lifecycle as in cond_9, but the first bar is always the one
            /// opening at 10:00, with no rounding by timeframe.
            /// </summary>
            private decimal first_bar_close_price; // цена закрытия первого бара торговой сессии

            public cond_11(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 2)
            {
                ID = 11;
                Name = "Цена пересекла цену закрытия первого бара торговой сессии снизу вверх с шагом";
                CurveSelection = false;
                // Only the step and the "Да"/"Нет" choice are shown for this rule; the first-bar
                // time is fixed in GetResult.
                Fields = new string[] { "First_bar_close_price_step", "First_bar_close_use_zero" };
                Description = "CLOSE[ i ] > текущий уровень 'И' CLOSE[ i+1 ] < текущий уровень. Текущий уровень рассчитывается сложением/вычитанием CLOSE[первый бар сессии] с n количеством Шагов уровня.";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                var timeframe = P.Helper.GetTimeFrame(P.CANDLE); // получить временной интервал графика цены, минуты
                if (timeframe == 0)
                {
                    P.Log.Error("Не удалось получить значение тайфрейма");
                    return false;
                }

                // установить цену закрытия первого бара
                if (first_bar_close_price == 0)
                {
                    // получить свечку из истории по заданному времени, только если стратегия успела пройти это время
                    var currTime = P.Data.getServerTime().TimeOfDay; // текущее время сервера, целые часы и минуты
                    // With 5-minute bars, the history lookup starts once server time passes 10:10.
                    // Before that, the method waits for CANDLE[1] to be the 10:00 bar.
                    if (new TimeSpan(10, (2 * timeframe), 0) < currTime)
                    {
                        // The history lookup asks for the bar starting at 10:00 exactly, whatever
                        // the timeframe.
                        var candle = IndicatorsHelper.getCandleByTime(P, new TimeSpan(10, 0, 0));
                        if (candle != null)
                        {
                            first_bar_close_price = candle.Close;
                            P.Log.WriteToLog(string.Format("Цена закрытия первого бара {0} из истории котировок, время первого бара {1}, временной интервал {2} минут", first_bar_close_price, candle.DateTime.TimeOfDay, timeframe));
                        }
                        else
                        {
                            first_bar_close_price = -1;
                            P.Log.Error("Не удалось получить цену закрытия первого бара из истории котировок");
                        }
                    }
                    else
                    {
                        // получить стартовую цену закрытия первого бара
                        // закрытие первого бара в 10.00.00 должна появиться
                        if (P.CANDLE[1].DateTime.Hour == 10 && P.CANDLE[1].DateTime.Minute == 0)
                        {
                            first_bar_close_price = P.CANDLE[1].Close;
                            P.Log.Error(string.Format("Цена закрытия первого бара {0}, время первого бара {1}, временной интервал {2} минут", first_bar_close_price, P.CANDLE[1].DateTime.TimeOfDay, timeframe));
                        }
                        else
                            return false;
                    }
                }

                // A non-positive first-bar price, including the −1 failure marker, stops here on
                // every call, so the grid below is only built from a positive close.
                if (first_bar_close_price <= 0)
                    return false;

                // The step is used as entered, with no absolute value. A step of 0 or less leaves
                // both levels at the first-bar close.
                var steps_price = toDecimal(P.getControlValue<string>("First_bar_close_price_step")); // шаг ценового уровня
                var current_first_level = first_bar_close_price; // первый ценовой уровень равен цене закрытия первого бара
                var last_price_level = first_bar_close_price; // последний пересеченный памятный ценовой уровень равен цене закрытия первого бара
                // Both levels are rebuilt on each call from the current close, so no level is
                // remembered between calls.
                if (steps_price > 0)
                {
                    var curr_price = P.CANDLE[CandleIndex].Close;

                    // определить сколько умещается шагов steps_price от цены закрытия первого бара до цены закрытия текущего бара
                    var number_of_steps = Math.Floor(Math.Abs(curr_price - first_bar_close_price) / steps_price);

                    // Example with first close 1000 and step 10. A close of 1037 gives
                    // current_first_level 1030 below and last_price_level 1040 above. A close of
                    // 963 gives 970 above and 960 below. A close equal to 1000 falls into the else
                    // branch with 0 steps, giving 1000 and 990.
                    if (curr_price > first_bar_close_price)
                    {
                        current_first_level = first_bar_close_price + number_of_steps * steps_price;
                        last_price_level = first_bar_close_price + (number_of_steps + 1) * steps_price;
                    }
                    else
                    {
                        current_first_level = first_bar_close_price - number_of_steps * steps_price;
                        last_price_level = first_bar_close_price - (number_of_steps + 1) * steps_price;
                    }
                }

                // Index 0 of First_bar_close_use_zero is "Да". Any other choice replaces a level
                // equal to the first-bar close with 999999, and the upward test Close > 999999
                // then fails for ordinary prices, which takes that line out of play.
                if (P.getControlValue<int>("First_bar_close_use_zero") != 0)
                {
                    // если цена закрытия первого бара не должна быть ценовым уровнем
                    if (current_first_level == first_bar_close_price)
                        current_first_level = 999999;

                    if (last_price_level == first_bar_close_price)
                        last_price_level = 999999;
                }

                // Same crossing test as cond_7: the close is above the level while the previous
                // close, the previous open, the current open or the current low was at or below
                // it.
                if (P.CANDLE[CandleIndex].Close > current_first_level)
                {
                    if (!(P.CANDLE[CandleIndex + 1].Close > current_first_level) ||
                        !(P.CANDLE[CandleIndex + 1].Open > current_first_level) ||
                        !(P.CANDLE[CandleIndex].Open > current_first_level) ||
                        !(P.CANDLE[CandleIndex].Low > current_first_level))
                    {
                        return true;
                    }
                }

                // Second chance against the other grid line. With close 963 the first test against
                // 970 fails, and this one tests 960.
                if (P.CANDLE[CandleIndex].Close > last_price_level)
                {
                    if (!(P.CANDLE[CandleIndex + 1].Close > last_price_level) ||
                        !(P.CANDLE[CandleIndex + 1].Open > last_price_level) ||
                        !(P.CANDLE[CandleIndex].Open > last_price_level) ||
                        !(P.CANDLE[CandleIndex].Low > last_price_level))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        // Цена закрытия бара пересекла цену закрытия первого бара торговой сессии с шагом и уровнем цены закрытия первого бара сверху вниз
        public class cond_12 : IndCondition
        {
            /// <summary>
            /// Same lifecycle as in cond_11, with the first bar fixed at 10:00.
            /// </summary>
            private decimal first_bar_close_price; // цена закрытия первого бара торговой сессии

            public cond_12(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 2)
            {
                ID = 12;
                Name = "Цена пересекла цену закрытия первого бара торговой сессии сверху вниз с шагом";
                CurveSelection = false;
                Fields = new string[] { "First_bar_close_price_step", "First_bar_close_use_zero" };
                Description = "CLOSE[ i ] < текущий уровень 'И' CLOSE[ i+1 ] > текущий уровень. Текущий уровень рассчитывается сложением/вычитанием CLOSE[первый бар сессии] с n количеством Шагов уровня.";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                var timeframe = P.Helper.GetTimeFrame(P.CANDLE); // получить временной интервал графика цены, минуты
                if (timeframe == 0)
                {
                    P.Log.Error("Не удалось получить значение тайфрейма");
                    return false;
                }

                // установить цену закрытия первого бара
                if (first_bar_close_price == 0)
                {
                    // получить свечку из истории по заданному времени, только если стратегия успела пройти это время
                    var currTime = P.Data.getServerTime().TimeOfDay; // текущее время сервера, целые часы и минуты
                    // Same timing as cond_11: the 10:00 bar is taken from history once server time
                    // is two bars past 10:00.
                    if (new TimeSpan(10, (2 * timeframe), 0) < currTime)
                    {
                        var candle = IndicatorsHelper.getCandleByTime(P, new TimeSpan(10, 0, 0));
                        if (candle != null)
                        {
                            first_bar_close_price = candle.Close;
                            P.Log.WriteToLog(string.Format("Цена закрытия первого бара {0} из истории котировок, время первого бара {1}, временной интервал {2} минут", first_bar_close_price, candle.DateTime.TimeOfDay, timeframe));
                        }
                        else
                        {
                            first_bar_close_price = -1;
                            P.Log.Error("Не удалось получить цену закрытия первого бара из истории котировок");
                        }
                    }
                    else
                    {
                        // получить стартовую цену закрытия первого бара
                        // закрытие первого бара в 10.00.00 должна появиться
                        if (P.CANDLE[1].DateTime.Hour == 10 && P.CANDLE[1].DateTime.Minute == 0)
                        {
                            first_bar_close_price = P.CANDLE[1].Close;
                            P.Log.Error(string.Format("Цена закрытия первого бара {0}, время первого бара {1}, временной интервал {2} минут", first_bar_close_price, P.CANDLE[1].DateTime.TimeOfDay, timeframe));
                        }
                        else
                            return false;
                    }
                }

                if (first_bar_close_price <= 0)
                    return false;

                var steps_price = toDecimal(P.getControlValue<string>("First_bar_close_price_step")); // шаг ценового уровня
                var current_first_level = first_bar_close_price; // первый ценовой уровень равен цене закрытия первого бара
                var last_price_level = first_bar_close_price; // последний пересеченный памятный ценовой уровень равен цене закрытия первого бара
                // Levels are rebuilt per call exactly as in cond_11. A first close of 1000, step
                // 10 and close 963 give 970 and 960.
                if (steps_price > 0)
                {
                    var curr_price = P.CANDLE[CandleIndex].Close;

                    // определить сколько умещается шагов steps_price от цены закрытия первого бара до цены закрытия текущего бара
                    var number_of_steps = Math.Floor(Math.Abs(curr_price - first_bar_close_price) / steps_price);

                    if (curr_price > first_bar_close_price)
                    {
                        current_first_level = first_bar_close_price + number_of_steps * steps_price;
                        last_price_level = first_bar_close_price + (number_of_steps + 1) * steps_price;
                    }
                    else
                    {
                        current_first_level = first_bar_close_price - number_of_steps * steps_price;
                        last_price_level = first_bar_close_price - (number_of_steps + 1) * steps_price;
                    }
                }

                // если цена закрытия первого бара не должна быть ценовым уровнем
                if (P.getControlValue<int>("First_bar_close_use_zero") != 0)
                {
                    // Here an excluded level becomes 0 instead of 999999. The downward test Close
                    // < 0 cannot hold for positive prices, so that line never signals.
                    if (current_first_level == first_bar_close_price)
                        current_first_level = 0;

                    if (last_price_level == first_bar_close_price)
                        last_price_level = 0;
                }

                // Mirror of cond_11's test: the close is below the level while the previous close,
                // the previous open, the current open or the current high was at or above it.
                if (P.CANDLE[CandleIndex].Close < current_first_level)
                {
                    if (!(P.CANDLE[CandleIndex + 1].Close < current_first_level) ||
                        !(P.CANDLE[CandleIndex + 1].Open < current_first_level) ||
                        !(P.CANDLE[CandleIndex].Open < current_first_level) ||
                        !(P.CANDLE[CandleIndex].High < current_first_level))
                    {
                        return true;
                    }
                }

                // Second downward test. With close 1037, the first test against 1030 fails because
                // 1037 is not below it, and this one tests 1040.
                if (P.CANDLE[CandleIndex].Close < last_price_level)
                {
                    if (!(P.CANDLE[CandleIndex + 1].Close < last_price_level) ||
                        !(P.CANDLE[CandleIndex + 1].Open < last_price_level) ||
                        !(P.CANDLE[CandleIndex].Open < last_price_level) ||
                        !(P.CANDLE[CandleIndex].High < last_price_level))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        // Ускорение цены на n пунктов за m секунд (открытие позиции)
        public class cond_13 : IndCondition
        {
            /// <summary>
            /// Timed closes recorded on every call. Samples older than the window are trimmed, so
            /// the first element is the oldest close still inside the last Rise_delta_price_time
            /// seconds.
            /// </summary>
            private List<PointPair> PricesHistory = new List<PointPair>();

            /// <summary>
            /// The last base argument is 1 because GetResult reads only CANDLE[0], whatever
            /// CandleIndex is.
            /// </summary>
            public cond_13(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, 1)
            {
                ID = 13;
                Name = "Ускорение роста цены за временной интервал";
                CurveSelection = false;
                Fields = new string[] { "Rise_delta_price_pips", "Rise_delta_price_time" };
                Description = "CLOSE[0] > цены последней сделки, которая была n секунд назад";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                // значение заданного ускорения цены
                var Rise_delta_price_pips = toDecimal(P.getControlValue<string>("Rise_delta_price_pips"));

                // значение заданного временного интервала в секундах
                var Rise_delta_price_time = P.getControlValue<decimal>("Rise_delta_price_time");

                // сохраняем историю цен
                PricesHistory.Add(new PointPair(P.SeverTime, P.CANDLE[0].Close));

                // фильтруем старые точки по дате
                if (PricesHistory.Count > 1)
                {
                    // The (int) cast truncates the decimal window. With the window at 1 second or
                    // more, the sample just added carries the current time and is never older than
                    // the cut-off, so First() below always finds an element.
                    PricesHistory.RemoveAll(a => a.Date < P.SeverTime.AddSeconds(-(int)Rise_delta_price_time));
                }

                // первая точка
                var first_point = PricesHistory.First();

                // заданный интервал с периодом + 2 сек
                var delta_time = P.SeverTime.AddSeconds(-(int)Rise_delta_price_time) - first_point.Date;

                // After trimming, first_point.Date is at or after now minus the window, so
                // delta_time is zero or negative. The rule is only evaluated when the oldest kept
                // sample is within 2 seconds of exactly one window ago. Example with a 10 s window
                // at 12:00:10: an oldest sample at 12:00:01 gives −1 s and passes, while one at
                // 12:00:03 gives −3 s and the method returns false. The latter case is what
                // happens on the first calls after start.
                if (Rise_delta_price_pips > 0 && Math.Abs(delta_time.TotalMilliseconds) <= 2000)
                {
                    // The change is measured from the oldest sample in the window to the current
                    // close.
                    var delta_value = P.CANDLE[0].Close - first_point.Value;
                    // Both a minimum size and a positive sign are required. Example: pips 5 and an
                    // oldest close of 100; a current close of 106 gives 6 and fires, 105 gives 5
                    // and fires since the test is >=, and 104 fails.
                    if (Math.Abs(delta_value) >= Rise_delta_price_pips && delta_value > 0)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        // Ускорение падения цены на n пунктов за m секунд (закрытие позиции)
        public class cond_14 : IndCondition
        {
            /// <summary>
            /// Timed closes kept exactly as in cond_13. This instance has its own list, so the
            /// rising and falling rules never share samples.
            /// </summary>
            private List<PointPair> PricesHistory = new List<PointPair>();

            public cond_14(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, 1)
            {
                ID = 14;
                Name = "Ускорение падения цены за временной интервал";
                CurveSelection = false;
                Fields = new string[] { "Rise_delta_price_pips", "Rise_delta_price_time" };
                Description = "CLOSE[0] < цены последней сделки, которая была n секунд назад";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                // значение заданного ускорения цены
                var Rise_delta_price_pips = toDecimal(P.getControlValue<string>("Rise_delta_price_pips"));

                // значение заданного временного интервала в секундах
                var Rise_delta_price_time = P.getControlValue<decimal>("Rise_delta_price_time");

                // сохраняем историю цен
                PricesHistory.Add(new PointPair(P.SeverTime, P.CANDLE[0].Close));

                // фильтруем старые точки по дате
                if (PricesHistory.Count > 1)
                {
                    PricesHistory.RemoveAll(a => a.Date < P.SeverTime.AddSeconds(-(int)Rise_delta_price_time));
                }

                // первая точка
                var first_point = PricesHistory.First();

                // заданный интервал с периодом + 2 сек
                var delta_time = P.SeverTime.AddSeconds(-(int)Rise_delta_price_time) - first_point.Date;

                // Same 2-second rule as cond_13: the oldest kept sample must lie within 2 seconds
                // of exactly one window ago.
                if (Rise_delta_price_pips > 0 && Math.Abs(delta_time.TotalMilliseconds) <= 2000)
                {
                    // Example: pips 5 and an oldest close of 100; a current close of 95 gives −5
                    // and fires, while 96 gives −4 and fails.
                    var delta_value = P.CANDLE[0].Close - first_point.Value;
                    if (Math.Abs(delta_value) >= Rise_delta_price_pips && delta_value < 0)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        // Цена закрытия бара больше ценового уровня с шагом
        public class cond_15 : IndCondition
        {
            /// <summary>
            /// Set once the starting level has been snapped to the grid. It is cleared when
            /// Level_of_price changes, so the grid is rebuilt from the new base on the next call.
            /// </summary>
            private bool firts_start = false; // первый ценовой уровень
            /// <summary>
            /// The level the close is compared with. After the first snap it moves one step at a
            /// time as closes pass the next line.
            /// </summary>
            private decimal last_price_level = 0; // последний зафиксированный ценовой уровень
            /// <summary>
            /// Remembers the Level_of_price value the grid was built from, so an edited base is
            /// noticed on the next call.
            /// </summary>
            private decimal first_level_of_price = 0; // первоначальный ценовой уровень

            public cond_15(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 1)
            {
                ID = 15;
                Name = "Цена больше ценового уровня с шагом";
                CurveSelection = false;
                Fields = new string[] { "Level_of_price", "Level_of_price_step" };
                Description = "CLOSE[ i ] > текущий уровень. Текущий уровень рассчитывается сложением/вычитанием Ценового уровня с n количеством Шагов уровня.";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                var level_of_price = toDecimal(P.getControlValue<string>("Level_of_price")); // первоначальный ценовой уровень
                if (level_of_price <= 0)
                {
                    P.Log.Error("Некорректное значение ценового уровня");
                    return false;
                }

                var steps_price = toDecimal(P.getControlValue<string>("Level_of_price_step")); // шаг ценового уровня

                // закруглить шаг до шага цены, только если шаг цены определен
                if (P.SecInfo.StepPrice > 0)
                {
                    // Rounds the step down to a whole number of the security's price steps.
                    // Example: step 7 with StepPrice 5 becomes 5, while a step of 3 becomes 0,
                    // which then pins the level to Level_of_price further down.
                    steps_price = Math.Floor(steps_price / P.SecInfo.StepPrice) * P.SecInfo.StepPrice;
                }

                // если первоначальный ценовой уровень изменен, то обновить содержимое последнего уровца
                if (first_level_of_price != level_of_price)
                {
                    // Starting from 0, this also fires on the very first call with any positive
                    // level, which triggers the initial snap below.
                    first_level_of_price = level_of_price;
                    firts_start = false;
                }

                // обновить значение последнего пересеченного ценового уровня только при обнаружении сигнала на вход в позицию, при любой цене свечи
                if (steps_price > 0 && !firts_start)
                {
                    // The snap picks the grid line nearest the close on the side toward the base.
                    // Example with level 100 and step 5: a close of 112 gives floor(12/5) = 2 and
                    // level 110, and a close of 88 gives 90. A close exactly on the base keeps
                    // 100.
                    firts_start = true;
                    last_price_level = level_of_price; // ценовой уровень
                    var curr_price = P.CANDLE[CandleIndex].Close; // текущая цена закрытия

                    // определить сколько умещается шагов steps от первоначального ценового уровня до цены закрытия curr_price
                    var number_of_steps = Math.Floor(Math.Abs(curr_price - level_of_price) / steps_price);

                    if (curr_price > level_of_price) // рост
                    {
                        last_price_level = level_of_price + (number_of_steps * steps_price); // ценовой уровень
                    }
                    else if (curr_price < level_of_price) // падение
                    {
                        last_price_level = level_of_price - (number_of_steps * steps_price); // ценовой уровень
                    }
                }

                // обновить значение последнего пересеченного ценового уровня
                if (P.CANDLE[CandleIndex].Close >= last_price_level + Math.Abs(steps_price))
                {
                    // Each call moves the tracked level at most one step, and only when the close
                    // is a full step beyond it. Example: tracked 110 and step 5; a close of 115
                    // moves it to 115, while 114.9 leaves it at 110.
                    last_price_level = last_price_level + Math.Abs(steps_price);
                }
                else if (P.CANDLE[CandleIndex].Close <= last_price_level - Math.Abs(steps_price))
                {
                    last_price_level = last_price_level - Math.Abs(steps_price);
                }

                // With no usable step, the level is reset to Level_of_price on every call,
                // replacing anything tracked earlier.
                if (steps_price <= 0)
                    last_price_level = level_of_price; // ценовой уровень

                // если цена закрытия бара больше ценового уровня, то сигнал на вход в позицию
                if (P.CANDLE[CandleIndex].Close > last_price_level)
                {
                    // The comparison is strict, so a close exactly on the tracked level returns
                    // false.
                    return true;
                }

                return false;
            }
        }

        // Цена закрытия бара меньше ценового уровня с шагом
        public class cond_16 : IndCondition
        {
            private bool firts_start = false; // первый ценовой уровень
            private decimal last_price_level = 0; // последний зафиксированный ценовой уровень
            private decimal first_level_of_price = 0; // первоначальный ценовой уровень

            /// <summary>
            /// Reads only bar CandleIndex, so the last base argument is CandleIndex + 1.
            /// </summary>
            public cond_16(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 1)
            {
                ID = 16;
                Name = "Цена меньше ценового уровня с шагом";
                CurveSelection = false;
                Fields = new string[] { "Level_of_price", "Level_of_price_step" };
                Description = "CLOSE[ i ] < текущий уровень. Текущий уровень рассчитывается сложением/вычитанием Ценового уровня с n количеством Шагов уровня.";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                var level_of_price = toDecimal(P.getControlValue<string>("Level_of_price")); // первоначальный ценовой уровень
                if (level_of_price <= 0)
                {
                    P.Log.Error("Некорректное значение ценового уровня");
                    return false;
                }

                var steps_price = toDecimal(P.getControlValue<string>("Level_of_price_step")); // шаг ценового уровня

                // закруглить шаг до шага цены, только если шаг цены определен
                if (P.SecInfo.StepPrice > 0)
                {
                    // Same rounding as cond_15: step 7 with StepPrice 5 becomes 5, and a step
                    // below StepPrice becomes 0.
                    steps_price = Math.Floor(steps_price / P.SecInfo.StepPrice) * P.SecInfo.StepPrice;
                }

                // если первоначальный ценовой уровень изменен, то обновить содержимое последнего уровца
                if (first_level_of_price != level_of_price)
                {
                    first_level_of_price = level_of_price;
                    firts_start = false;
                }

                // обновить значение последнего пересеченного ценового уровня только при обнаружении сигнала на вход в позицию, при любой цене свечи
                if (steps_price > 0 && !firts_start)
                {
                    // The snap is the same as in cond_15. With level 100 and step 5, a close of 88
                    // gives 90, already above the close, so the first call can signal at once.
                    firts_start = true;
                    last_price_level = level_of_price; // ценовой уровень
                    var curr_price = P.CANDLE[CandleIndex].Close; // текущая цена закрытия

                    // определить сколько умещается шагов steps от первоначального ценового уровня до цены закрытия curr_price
                    var number_of_steps = Math.Floor(Math.Abs(curr_price - level_of_price) / steps_price);

                    if (curr_price > level_of_price) // рост
                    {
                        last_price_level = level_of_price + (number_of_steps * steps_price); // ценовой уровень
                    }
                    else if (curr_price < level_of_price) // падение
                    {
                        last_price_level = level_of_price - (number_of_steps * steps_price); // ценовой уровень
                    }
                }

                // обновить значение последнего пересеченного ценового уровня
                if (P.CANDLE[CandleIndex].Close >= last_price_level + Math.Abs(steps_price))
                {
                    last_price_level = last_price_level + Math.Abs(steps_price);
                }
                else if (P.CANDLE[CandleIndex].Close <= last_price_level - Math.Abs(steps_price))
                {
                    // At most one step down per call, and only when the close is a full step below
                    // the tracked level. For example, tracked 90 with step 5 needs a close at or
                    // below 85.
                    last_price_level = last_price_level - Math.Abs(steps_price);
                }

                // Without a usable step, the rule becomes a plain "close below Level_of_price"
                // test.
                if (steps_price <= 0)
                    last_price_level = level_of_price; // ценовой уровень

                // если цена закрытия бара меньше ценового уровня, то сигнал на вход в позицию
                if (P.CANDLE[CandleIndex].Close < last_price_level)
                {
                    // Strict comparison: a close equal to the tracked level does not signal.
                    return true;
                }

                return false;
            }
        }

        // Цена закрытия бара пересекла ценовой уровень с шагом и касанием ценового уровня снизу вверх
        public class cond_17 : IndCondition
        {
            private bool firts_start = false; // первый ценовой уровень
            private decimal last_price_level = 0; // последний зафиксированный ценовой уровень
            private decimal first_level_of_price = 0; // первоначальный ценовой уровень

            /// <summary>
            /// Reads only bar CandleIndex, so the last base argument is CandleIndex + 1.
            /// </summary>
            public cond_17(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 1)
            {
                ID = 17;
                Name = "Цена больше ценового уровня с шагом и касанием уровня";
                CurveSelection = false;
                Fields = new string[] { "Level_of_price", "Level_of_price_step" };
                Description = "CLOSE[ i ] > текущий уровень. Текущий уровень рассчитывается сложением/вычитанием Ценового уровня с n количеством Шагов уровня, а также касанием рассчетного уровня HIGH[ i ] или LOW[ i ].";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                var level_of_price = toDecimal(P.getControlValue<string>("Level_of_price")); // первоначальный ценовой уровень
                if (level_of_price <= 0)
                {
                    P.Log.Error("Некорректное значение ценового уровня");
                    return false;
                }

                var steps_price = toDecimal(P.getControlValue<string>("Level_of_price_step")); // шаг ценового уровня

                // закруглить шаг до шага цены, только если шаг цены определен
                if (P.SecInfo.StepPrice > 0)
                {
                    // Same rounding to whole price steps as cond_15; for example, a step of 7 with
                    // StepPrice 5 becomes 5.
                    steps_price = Math.Floor(steps_price / P.SecInfo.StepPrice) * P.SecInfo.StepPrice;
                }

                // если первоначальный ценовой уровень изменен, то обновить содержимое последнего уровца
                if (first_level_of_price != level_of_price)
                {
                    first_level_of_price = level_of_price;
                    firts_start = false;
                }

                // обновить значение последнего пересеченного ценового уровня только при обнаружении сигнала на вход в позицию, при любой цене свечи
                if (steps_price > 0 && !firts_start)
                {
                    // The initial snap matches cond_15's. It runs again whenever Level_of_price is
                    // edited.
                    firts_start = true;
                    last_price_level = level_of_price; // ценовой уровень
                    var curr_price = P.CANDLE[CandleIndex].Close; // текущая цена закрытия

                    // определить сколько умещается шагов steps от первоначального ценового уровня до цены закрытия curr_price
                    var number_of_steps = Math.Floor(Math.Abs(curr_price - level_of_price) / steps_price);

                    if (curr_price > level_of_price) // рост
                    {
                        last_price_level = (level_of_price + (number_of_steps * steps_price)); // ценовой уровень
                    }
                    else if (curr_price < level_of_price) // падение
                    {
                        last_price_level = (level_of_price - (number_of_steps * steps_price)); // ценовой уровень
                    }
                }

                // обновить значение последнего пересеченного ценового уровня
                if (P.CANDLE[CandleIndex].High >= last_price_level + Math.Abs(steps_price))
                {
                    // Unlike cond_15, the high and low drive the update, so a bar whose high
                    // touches the next line moves the level up even if it closes lower. The upward
                    // branch is checked first, so a bar touching both lines only moves up.
                    // Example: tracked 110, step 5, high 115.0 and close 112 give level 115, and
                    // then 112 > 115 fails.
                    last_price_level = last_price_level + Math.Abs(steps_price);
                }
                else if (P.CANDLE[CandleIndex].Low <= last_price_level - Math.Abs(steps_price))
                {
                    // The downward move needs the low to reach a full step below. For example,
                    // tracked 110 with step 5 needs a low at or below 105, and the high must not
                    // have reached 115.
                    last_price_level = last_price_level - Math.Abs(steps_price);
                }

                if (steps_price <= 0)
                    last_price_level = level_of_price; // ценовой уровень

                // если цена закрытия бара пересекли ценовой уровень, то сигнал на вход в позицию
                if (P.CANDLE[CandleIndex].Close > last_price_level)
                {
                    // The close is compared with the level after any touch-driven move made during
                    // this same call.
                    return true;
                }

                return false;
            }
        }

        // Цена закрытия бара пересекла ценовой уровень с шагом и касанием ценового уровня сверху вниз
        public class cond_18 : IndCondition
        {
            private bool firts_start = false; // первый ценовой уровень
            private decimal last_price_level = 0; // последний зафиксированный ценовой уровень
            private decimal first_level_of_price = 0; // первоначальный ценовой уровень

            /// <summary>
            /// Reads only bar CandleIndex, so the last base argument is CandleIndex + 1.
            /// </summary>
            public cond_18(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 1)
            {
                ID = 18;
                Name = "Цена меньше ценового уровня с шагом и касанием уровня";
                CurveSelection = false;
                Fields = new string[] { "Level_of_price", "Level_of_price_step" };
                Description = "CLOSE[ i ] < текущий уровень. Текущий уровень рассчитывается сложением/вычитанием Ценового уровня с n количеством Шагов уровня, а также касанием рассчетного уровня HIGH[ i ] или LOW[ i ].";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                var level_of_price = toDecimal(P.getControlValue<string>("Level_of_price")); // первоначальный ценовой уровень
                if (level_of_price <= 0)
                {
                    P.Log.Error("Некорректное значение ценового уровня");
                    return false;
                }

                var steps_price = toDecimal(P.getControlValue<string>("Level_of_price_step")); // шаг ценового уровня

                // закруглить шаг до шага цены, только если шаг цены определен
                if (P.SecInfo.StepPrice > 0)
                {
                    // Same rounding as the other stepped-level conditions; a step below StepPrice
                    // becomes 0 and pins the level.
                    steps_price = Math.Floor(steps_price / P.SecInfo.StepPrice) * P.SecInfo.StepPrice;
                }

                // если первоначальный ценовой уровень изменен, то обновить содержимое последнего уровца
                if (first_level_of_price != level_of_price)
                {
                    first_level_of_price = level_of_price;
                    firts_start = false;
                }

                // обновить значение последнего пересеченного ценового уровня только при обнаружении сигнала на вход в позицию, при любой цене свечи
                if (steps_price > 0 && !firts_start)
                {
                    firts_start = true;
                    last_price_level = level_of_price; // ценовой уровень

                    var curr_price = P.CANDLE[CandleIndex].Close; // текущая цена закрытия

                    // определить сколько умещается шагов steps от первоначального ценового уровня до цены закрытия curr_price
                    var number_of_steps = Math.Floor(Math.Abs(curr_price - level_of_price) / steps_price);

                    if (curr_price > level_of_price) // рост
                    {
                        last_price_level = level_of_price + number_of_steps * steps_price; // ценовой уровень
                    }
                    else if (curr_price < level_of_price) // падение
                    {
                        last_price_level = level_of_price - number_of_steps * steps_price; // ценовой уровень
                    }
                }

                // обновить значение последнего пересеченного ценового уровня
                if (P.CANDLE[CandleIndex].High >= last_price_level + Math.Abs(steps_price))
                {
                    // Same touch-driven update as cond_17, upward branch first. For the short rule
                    // this means a bar touching the line above moves the level away from a close
                    // that was below the old level. Example: tracked 110, step 5, high 115 and
                    // close 108 give level 115, and 108 < 115 returns true.
                    last_price_level = last_price_level + Math.Abs(steps_price);
                }
                else if (P.CANDLE[CandleIndex].Low <= last_price_level - Math.Abs(steps_price))
                {
                    // A low at or below one step under the tracked level lowers it. Example:
                    // tracked 110 and low 104.5 give 105, so a close of 107 no longer signals.
                    last_price_level = last_price_level - Math.Abs(steps_price);
                }

                if (steps_price <= 0)
                    last_price_level = level_of_price; // ценовой уровень

                // если цена закрытия бара пересекли ценовой уровень, то сигнал на вход в позицию
                if (P.CANDLE[CandleIndex].Close < last_price_level)
                {
                    // Strict: a close equal to the level after the update does not signal.
                    return true;
                }

                return false;
            }
        }

        // Цена больше базовой цены на заданную величину (открытие позиции)
        public class cond_19 : IndCondition
        {
            /// <summary>
            /// Base price kept between calls. In the timed-bar mode it is fetched once while it is
            /// 0, with −1 marking a failed lookup that is not retried; the &lt;= 0 check further
            /// down then rejects every call. The other modes overwrite it on each call.
            /// </summary>
            private decimal start_price = 0;

            public cond_19(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 1)
            {
                ID = 19;
                Name = "Цена больше базовой цены на заданную величину (открытие позиции)";
                CurveSelection = false;
                Fields = new string[] { "Base_start_price", "Base_random_value", "Base_delta_units", "Base_delta_open", "Base_bar_bytime", "Base_bar_opentime" };
                Description = "CLOSE[ i ] > Базовая цена + Дельта открытия позиции";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                // A null result fails the rule in every mode, including modes 0 and 3, which take
                // the base from candles or the text field.
                var price_of_security = P.Data.getPrices();
                if (price_of_security == null)
                {
                    P.Log.Error("Не удалось получить информацию по ценам");
                    return false;
                }

                // Index 0 of Base_delta_units is "Пункты", so true means an absolute price delta;
                // any other index means percent.
                var delta_is_pips = P.getControlValue<int>("Base_delta_units") == 0; // дельта в пипсах
                var type_of_base = P.getControlValue<int>("Base_start_price"); // тип базовой цены
                var base_rand_value = toDecimal(P.getControlValue<string>("Base_random_value")); // произвольное значение для базовой цены
                var delta_of_open = toDecimal(P.getControlValue<string>("Base_delta_open")); // дельта для открытия позиции деньгами или процентами
                // The mode is the index of Base_start_price: 0 bar open, 1 the session open from
                // the price data, 2 PrevPrice (the previous session close), 3 the typed value. Any
                // other index leaves start_price as it was.
                switch (type_of_base)
                {
                    case 0: // бар
                        // Items of Base_bar_bytime are "Нет", "Да", so a nonzero index means using
                        // the bar that opens at the chosen time. Otherwise the open of bar
                        // CandleIndex is the base.
                        if (P.getControlValue<int>("Base_bar_bytime") != 0) // цена в заданное время
                        {
                            if (start_price == 0) // получить стартовую цену один раз
                            {
                                // Hour and Minute are read straight from the picker's DateTime.
                                // The rounding to the timeframe below is the same as in cond_9;
                                // for example, 10:07 on 5-minute bars becomes 10:05.
                                var openTime = P.getControlValue<DateTime>("Base_bar_opentime"); // заданное время свечи торговой сессии
                                var curr_hour = (decimal)openTime.Hour;
                                var curr_minute = (decimal)openTime.Minute;

                                // The timeframe is fetched only in the timed mode; the other modes
                                // never need it.
                                var timeframe = P.Helper.GetTimeFrame(P.CANDLE); // получить временной интервал графика цены, минуты
                                if (timeframe == 0)
                                {
                                    P.Log.Error("Не удалось получить временной интервал графика цены");
                                    return false;
                                }

                                // привести текущее время в соответствие с таймфремом
                                curr_minute = Math.Floor(curr_minute / timeframe) * timeframe;
                                if (timeframe == 120)
                                {
                                    curr_hour = Math.Floor(curr_hour / 2) * 2;
                                    curr_minute = 0;
                                }
                                else if (timeframe == 240)
                                {
                                    curr_hour = Math.Floor(curr_hour / 4) * 4;
                                    curr_minute = 0;
                                }

                                // получить свечку из истории по заданному времени, только если стратегия успела пройти это время
                                var currTime = P.Data.getServerTime().TimeOfDay; // текущее время сервера, целые часы и минуты
                                // Same timing rule as cond_9: once server time is two bars past
                                // the chosen start, the bar comes from history. Before that, the
                                // method waits for CANDLE[1] to match. The base taken here is the
                                // bar's open, not its close.
                                if (new TimeSpan((int)curr_hour, (int)curr_minute + (2 * timeframe), 0) < currTime)
                                {
                                    var candle = IndicatorsHelper.getCandleByTime(P, new TimeSpan((int)curr_hour, (int)curr_minute, 0));
                                    if (candle != null)
                                    {
                                        start_price = candle.Open;
                                        P.Log.WriteToLog(string.Format("Получена базовая цена {0} из истории котировок, время бара {1}, временной интервал {2} минут", start_price, candle.DateTime.TimeOfDay, timeframe));
                                    }
                                    else
                                    {
                                        // −1 is stored so this failure is remembered. Unlike the
                                        // first-bar conditions, the method returns at once instead
                                        // of falling through.
                                        start_price = -1;
                                        P.Log.Error("Не удалось получить цены заданного бара из истории котировок");
                                        return false;
                                    }
                                }
                                else
                                {
                                    // получить стартовую цену
                                    // указанное время должна появиться
                                    if (P.CANDLE[1].DateTime.Hour == curr_hour && P.CANDLE[1].DateTime.Minute == curr_minute)
                                    {
                                        // The open of the bar that just finished at index 1
                                        // becomes the fixed base for the rest of this instance's
                                        // life.
                                        start_price = P.CANDLE[1].Open;
                                        P.Log.WriteToLog("Получена базовая цена " + start_price);
                                    }
                                    else
                                        return false;
                                }
                            }
                        }
                        else // цена открытия текущего бара
                        {
                            // Without the timed option, the base follows the bar being tested, so
                            // it changes from bar to bar.
                            start_price = P.CANDLE[CandleIndex].Open;
                        }
                        break;
                    case 1: // сессия
                        start_price = price_of_security.Open;
                        break;
                    case 2: // закрытие пред. сессии
                        start_price = price_of_security.PrevPrice;
                        break;
                    case 3: // укажи цену
                        start_price = base_rand_value;
                        break;
                }

                // Catches a −1 failure marker, a zero or negative typed value, a zero session
                // price, and an unknown mode that left start_price at 0.
                if (start_price <= 0)
                {
                    P.Log.Error("Некорректное значение базовой цены");
                    return false;
                }

                // Example with base 250: a points delta of 2 gives 252, and a percent delta of 2
                // gives 250 × 1.02 = 255.
                var current_curr_price = delta_is_pips ? start_price + delta_of_open : start_price * (1 + (delta_of_open / 100));

                // если сигнал на вход в позицию, то выйти
                if (P.CANDLE[CandleIndex].Close >= current_curr_price)
                {
                    // The comparison is inclusive, so a close exactly at the threshold already
                    // signals.
                    return true;
                }

                return false;
            }
        }

        // Цена меньше базовой цены на заданную величину (открытие позиции)
        public class cond_20 : IndCondition
        {
            /// <summary>
            /// Same persistence as cond_19's start_price; each instance fetches its own timed base.
            /// </summary>
            private decimal start_price = 0;

            public cond_20(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 1)
            {
                ID = 20;
                Name = "Цена меньше базовой цены на заданную величину (открытие позиции)";
                CurveSelection = false;
                Fields = new string[] { "Base_start_price", "Base_random_value", "Base_delta_units", "Base_delta_open", "Base_bar_bytime", "Base_bar_opentime" };
                Description = "CLOSE[ i ] < Базовая цена - Дельта открытия позиции";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                var delta_is_pips = P.getControlValue<int>("Base_delta_units") == 0; // дельта в пипсах
                var type_of_base = P.getControlValue<int>("Base_start_price"); // тип базовой цены
                var base_rand_value = toDecimal(P.getControlValue<string>("Base_random_value")); // произвольное значение для базовой цены
                var delta_of_open = toDecimal(P.getControlValue<string>("Base_delta_open")); // дельта для открытия позиции деньгами или процентами
                // Unlike cond_19, the control values are read before the price data, but a null
                // price result still fails the rule in every mode.
                var price_of_security = P.Data.getPrices();
                if (price_of_security == null)
                {
                    P.Log.Error("Не удалось получить информацию по ценам");
                    return false;
                }
                switch (type_of_base)
                {
                    case 0: // бар
                        if (P.getControlValue<int>("Base_bar_bytime") != 0) // цена в заданное время
                        {
                            if (start_price == 0) // получить стартовую цену один раз
                            {
                                var openTime = P.getControlValue<DateTime>("Base_bar_opentime"); // заданное время свечи торговой сессии
                                var curr_hour = (decimal)openTime.Hour;
                                var curr_minute = (decimal)openTime.Minute;

                                var timeframe = P.Helper.GetTimeFrame(P.CANDLE); // получить временной интервал графика цены, минуты
                                if (timeframe == 0)
                                {
                                    P.Log.Error("Не удалось получить временной интервал графика цены");
                                    return false;
                                }

                                // привести текущее время в соответствие с таймфремом
                                curr_minute = Math.Floor(curr_minute / timeframe) * timeframe;
                                if (timeframe == 120)
                                {
                                    curr_hour = Math.Floor(curr_hour / 2) * 2;
                                    curr_minute = 0;
                                }
                                else if (timeframe == 240)
                                {
                                    curr_hour = Math.Floor(curr_hour / 4) * 4;
                                    curr_minute = 0;
                                }

                                // получить свечку из истории по заданному времени, только если стратегия успела пройти это время
                                var currTime = P.Data.getServerTime().TimeOfDay; // текущее время сервера, целые часы и минуты
                                if (new TimeSpan((int)curr_hour, (int)curr_minute + (2 * timeframe), 0) < currTime)
                                {
                                    var candle = IndicatorsHelper.getCandleByTime(P, new TimeSpan((int)curr_hour, (int)curr_minute, 0));
                                    if (candle != null)
                                    {
                                        start_price = candle.Open;
                                        P.Log.WriteToLog(string.Format("Получена базовая цена {0} из истории котировок, время бара {1}, временной интервал {2} минут", start_price, candle.DateTime.TimeOfDay, timeframe));
                                    }
                                    else
                                    {
                                        start_price = -1;
                                        P.Log.Error("Не удалось получить цены заданного бара из истории котировок");
                                        return false;
                                    }
                                }
                                else
                                {
                                    // получить стартовую цену
                                    // указанное время должна появиться
                                    if (P.CANDLE[1].DateTime.Hour == curr_hour && P.CANDLE[1].DateTime.Minute == curr_minute)
                                    {
                                        start_price = P.CANDLE[1].Open;
                                        P.Log.WriteToLog("Получена базовая цена " + start_price);
                                    }
                                    else
                                        return false;
                                }
                            }
                        }
                        else // цена открытия текущего бара
                        {
                            start_price = P.CANDLE[CandleIndex].Open;
                        }
                        break;
                    case 1: // сессия
                        start_price = price_of_security.Open;
                        break;
                    case 2: // закрытие пред. сессии
                        start_price = price_of_security.PrevPrice;
                        break;
                    case 3: // укажи цену
                        start_price = base_rand_value;
                        break;
                }

                if (start_price <= 0)
                {
                    P.Log.Error("Некорректное значение ценового уровня");
                    return false;
                }

                // Example with base 250: a points delta of 2 gives 248, and a percent delta of 2
                // gives 250 × 0.98 = 245.
                var current_curr_price = delta_is_pips ? start_price - delta_of_open : start_price * (1 - (delta_of_open / 100));

                // если сигнал на вход в позицию, то выйти
                if (P.CANDLE[CandleIndex].Close <= current_curr_price)
                {
                    // Inclusive: a close at or below the threshold signals.
                    return true;
                }

                return false;
            }
        }

        // Цена больше базовой цены на заданную величину (закрытие позиции)
        public class cond_21 : IndCondition
        {
            /// <summary>
            /// Same persistence and −1 marker as cond_19, kept separately for this instance.
            /// </summary>
            private decimal start_price = 0;

            public cond_21(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 1)
            {
                ID = 21;
                Name = "Цена больше базовой цены на заданную величину (закрытие позиции)";
                CurveSelection = false;
                Fields = new string[] { "Base_start_price", "Base_random_value", "Base_delta_units", "Base_delta_close", "Base_bar_bytime", "Base_bar_opentime" };
                Description = "CLOSE[ i ] > Базовая цена + Дельта закрытия позиции";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                var delta_is_pips = P.getControlValue<int>("Base_delta_units") == 0; // дельта в пипсах
                var type_of_base = P.getControlValue<int>("Base_start_price"); // тип базовой цены
                var base_rand_value = toDecimal(P.getControlValue<string>("Base_random_value")); // произвольное значение для базовой цены
                // The closing delta is read here; conditions 19 and 20 read Base_delta_open
                // instead.
                var delta_of_close = toDecimal(P.getControlValue<string>("Base_delta_close")); // дельта для закрытия позиции деньгами или процентами
                var price_of_security = P.Data.getPrices();
                if (price_of_security == null)
                {
                    P.Log.Error("Не удалось получить информацию по ценам");
                    return false;
                }
                switch (type_of_base)
                {
                    case 0: // бар
                        if (P.getControlValue<int>("Base_bar_bytime") != 0) // цена в заданное время
                        {
                            if (start_price == 0) // получить стартовую цену один раз
                            {
                                var openTime = P.getControlValue<DateTime>("Base_bar_opentime"); // заданное время свечи торговой сессии
                                var curr_hour = (decimal)openTime.Hour;
                                var curr_minute = (decimal)openTime.Minute;

                                var timeframe = P.Helper.GetTimeFrame(P.CANDLE); // получить временной интервал графика цены, минуты
                                if (timeframe == 0)
                                {
                                    P.Log.Error("Не удалось получить временной интервал графика цены");
                                    return false;
                                }

                                // привести текущее время в соответствие с таймфремом
                                curr_minute = Math.Floor(curr_minute / timeframe) * timeframe;
                                if (timeframe == 120)
                                {
                                    curr_hour = Math.Floor(curr_hour / 2) * 2;
                                    curr_minute = 0;
                                }
                                else if (timeframe == 240)
                                {
                                    curr_hour = Math.Floor(curr_hour / 4) * 4;
                                    curr_minute = 0;
                                }

                                // получить свечку из истории по заданному времени, только если стратегия успела пройти это время
                                var currTime = P.Data.getServerTime().TimeOfDay; // текущее время сервера, целые часы и минуты
                                if (new TimeSpan((int)curr_hour, (int)curr_minute + (2 * timeframe), 0) < currTime)
                                {
                                    var candle = IndicatorsHelper.getCandleByTime(P, new TimeSpan((int)curr_hour, (int)curr_minute, 0));
                                    if (candle != null)
                                    {
                                        start_price = candle.Open;
                                        P.Log.WriteToLog(string.Format("Получена базовая цена {0} из истории котировок, время бара {1}, временной интервал {2} минут", start_price, candle.DateTime.TimeOfDay, timeframe));
                                    }
                                    else
                                    {
                                        start_price = -1;
                                        P.Log.Error("Не удалось получить цены заданного бара из истории котировок");
                                        return false;
                                    }
                                }
                                else
                                {
                                    // получить стартовую цену
                                    // указанное время должна появиться
                                    if (P.CANDLE[1].DateTime.Hour == curr_hour && P.CANDLE[1].DateTime.Minute == curr_minute)
                                    {
                                        start_price = P.CANDLE[1].Open;
                                        P.Log.WriteToLog("Получена базовая цена " + start_price);
                                    }
                                    else
                                        return false;
                                }
                            }
                        }
                        else // цена открытия текущего бара
                        {
                            start_price = P.CANDLE[CandleIndex].Open;
                        }
                        break;
                    case 1: // сессия
                        start_price = price_of_security.Open;
                        break;
                    case 2: // закрытие пред. сессии
                        start_price = price_of_security.PrevPrice;
                        break;
                    case 3: // укажи цену
                        start_price = base_rand_value;
                        break;
                }

                if (start_price <= 0)
                {
                    P.Log.Error("Некорректное значение ценового уровня");
                    return false;
                }

                // Example with base 250: a points delta_of_close of 3 gives 253, and a percent
                // delta of 3 gives 257.5. A close at or above it signals.
                var current_curr_price = delta_is_pips ? start_price + delta_of_close : start_price * (1 + (delta_of_close / 100));

                // если сигнал на вход в позицию, то выйти
                if (P.CANDLE[CandleIndex].Close >= current_curr_price)
                {
                    return true;
                }

                return false;
            }
        }

        // Цена меньше базовой цены на заданную величину (закрытие позиции)
        public class cond_22 : IndCondition
        {
            /// <summary>
            /// Same persistence as the other base-price conditions, kept separately for this
            /// instance.
            /// </summary>
            private decimal start_price = 0;

            public cond_22(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 1)
            {
                ID = 22;
                Name = "Цена меньше базовой цены на заданную величину (закрытие позиции)";
                CurveSelection = false;
                Fields = new string[] { "Base_start_price", "Base_random_value", "Base_delta_units", "Base_delta_close", "Base_bar_bytime", "Base_bar_opentime" };
                Description = "CLOSE[ i ] < Базовая цена - Дельта закрытия позиции";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                var delta_is_pips = P.getControlValue<int>("Base_delta_units") == 0; // дельта в пипсах
                var type_of_base = P.getControlValue<int>("Base_start_price"); // тип базовой цены
                var base_rand_value = toDecimal(P.getControlValue<string>("Base_random_value")); // произвольное значение для базовой цены
                var delta_of_close = toDecimal(P.getControlValue<string>("Base_delta_close")); // дельта для закрытия позиции деньгами или процентами
                var price_of_security = P.Data.getPrices();
                if (price_of_security == null)
                {
                    P.Log.Error("Не удалось получить информацию по ценам");
                    return false;
                }
                switch (type_of_base)
                {
                    case 0: // бар
                        if (P.getControlValue<int>("Base_bar_bytime") != 0) // цена в заданное время
                        {
                            if (start_price == 0) // получить стартовую цену один раз
                            {
                                var openTime = P.getControlValue<DateTime>("Base_bar_opentime"); // заданное время свечи торговой сессии
                                var curr_hour = (decimal)openTime.Hour;
                                var curr_minute = (decimal)openTime.Minute;

                                var timeframe = P.Helper.GetTimeFrame(P.CANDLE); // получить временной интервал графика цены, минуты
                                if (timeframe == 0)
                                {
                                    P.Log.Error("Не удалось получить временной интервал графика цены");
                                    return false;
                                }

                                // привести текущее время в соответствие с таймфремом
                                curr_minute = Math.Floor(curr_minute / timeframe) * timeframe;
                                if (timeframe == 120)
                                {
                                    curr_hour = Math.Floor(curr_hour / 2) * 2;
                                    curr_minute = 0;
                                }
                                else if (timeframe == 240)
                                {
                                    curr_hour = Math.Floor(curr_hour / 4) * 4;
                                    curr_minute = 0;
                                }

                                // получить свечку из истории по заданному времени, только если стратегия успела пройти это время
                                var currTime = P.Data.getServerTime().TimeOfDay; // текущее время сервера, целые часы и минуты
                                if (new TimeSpan((int)curr_hour, (int)curr_minute + (2 * timeframe), 0) < currTime)
                                {
                                    var candle = IndicatorsHelper.getCandleByTime(P, new TimeSpan((int)curr_hour, (int)curr_minute, 0));
                                    if (candle != null)
                                    {
                                        start_price = candle.Open;
                                        P.Log.WriteToLog(string.Format("Получена базовая цена {0} из истории котировок, время бара {1}, временной интервал {2} минут", start_price, candle.DateTime.TimeOfDay, timeframe));
                                    }
                                    else
                                    {
                                        start_price = -1;
                                        P.Log.Error("Не удалось получить цены заданного бара из истории котировок");
                                        return false;
                                    }
                                }
                                else
                                {
                                    // получить стартовую цену
                                    // указанное время должна появиться
                                    if (P.CANDLE[1].DateTime.Hour == curr_hour && P.CANDLE[1].DateTime.Minute == curr_minute)
                                    {
                                        start_price = P.CANDLE[1].Open;
                                        P.Log.WriteToLog("Получена базовая цена " + start_price);
                                    }
                                    else
                                        return false;
                                }
                            }
                        }
                        else // цена открытия текущего бара
                        {
                            start_price = P.CANDLE[CandleIndex].Open;
                        }
                        break;
                    case 1: // сессия
                        start_price = price_of_security.Open;
                        break;
                    case 2: // закрытие пред. сессии
                        start_price = price_of_security.PrevPrice;
                        break;
                    case 3: // укажи цену
                        start_price = base_rand_value;
                        break;
                }

                if (start_price <= 0)
                {
                    P.Log.Error("Некорректное значение ценового уровня");
                    return false;
                }

                // Example with base 250: a points delta_of_close of 3 gives 247, and a percent
                // delta of 3 gives 242.5. A close at or below it signals.
                var current_curr_price = delta_is_pips ? start_price - delta_of_close : start_price * (1 - (delta_of_close / 100));

                // если сигнал на вход в позицию, то выйти
                if (P.CANDLE[CandleIndex].Close <= current_curr_price)
                {
                    return true;
                }

                return false;
            }
        }

        // Цена закрытия бара больше (HIGH+LOW)/2 этого же бара (LONG)
        public class cond_23 : IndCondition
        {
            /// <summary>
            /// Reads only bar CandleIndex, so the last base argument is CandleIndex + 1.
            /// </summary>
            public cond_23(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 1)
            {
                ID = 23;
                Name = "Цена закрытия бара больше (HIGH+LOW)/2 этого же бара";
                CurveSelection = false;
                Fields = new string[] { };
                Description = "CLOSE[ i ] > (HIGH[ i ] + LOW[ i ]) / 2";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                // Uses the CANDLE properties instead of P.IND curve indexes. Example: high 110 and
                // low 100 give a midpoint of 105; a close of 106 returns true, and 105 returns
                // false.
                if (P.CANDLE[CandleIndex].Close <= (P.CANDLE[CandleIndex].High + P.CANDLE[CandleIndex].Low) / 2)
                    return false; // выйти

                return true;
            }
        }

        // Цена закрытия бара меньше (HIGH+LOW)/2 этого же бара (SHORT)
        public class cond_24 : IndCondition
        {
            /// <summary>
            /// Reads only bar CandleIndex, so the last base argument is CandleIndex + 1.
            /// </summary>
            public cond_24(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 1)
            {
                ID = 24;
                Name = "Цена закрытия бара меньше (HIGH+LOW)/2 этого же бара";
                CurveSelection = false;
                Fields = new string[] { };
                Description = "CLOSE[ i ] < (HIGH[ i ] + LOW[ i ]) / 2";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                // Example: high 110 and low 100 give a midpoint of 105; a close of 104 returns
                // true, and a close of 105 returns false.
                if (P.CANDLE[CandleIndex].Close >= (P.CANDLE[CandleIndex].High + P.CANDLE[CandleIndex].Low) / 2)
                    return false; // выйти

                return true;
            }
        }

        // Закрытие позиции за N сек до закрытия бара
        public class cond_25 : IndCondition
        {
            /// <summary>
            /// GetResult reads no candle directly; the timing decision is delegated entirely.
            /// </summary>
            public cond_25(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, 2)
            {
                ID = 25;
                Name = "Закрытие позиции за N сек до закрытия бара";
                CurveSelection = false;
                Fields = new string[] { "Sec_before_bar_closing" };
                Description = "Осталось N секунд до закрытия бара";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                // Convert.ToInt32 rounds the decimal to the nearest integer. The control has no
                // decimal places, so the value arrives whole.
                var Sec_before_bar_closing = Convert.ToInt32(P.getControlValue<decimal>("Sec_before_bar_closing")); // число секунд до закрытия бара
                if (Sec_before_bar_closing < 0)
                {
                    P.Log.Error("Время до закрытия бара (секунды) должно быть задано положительным числом!");
                    return false;
                }

                // A timeframe of 0 is reported as an error and the rule does not fire.
                var timeframe = P.Helper.GetTimeFrame(P.CANDLE); // получить временной интервал графика цены, минуты
                if (timeframe == 0)
                {
                    P.Log.Error("Не удалось получить значение тайфрейма");
                    return false;
                }

                // The answer comes from P.Helper.IsCloseBarTime, given the seconds and the
                // timeframe in minutes. CandleIndex plays no part.
                return P.Helper.IsCloseBarTime(Sec_before_bar_closing, timeframe);
            }
        }

        // Объем свечи больше объема пред. свечи на заданные проценты (увеличение мощности)
        public class cond_27 : IndCondition
        {
            /// <summary>
            /// Reads bars CandleIndex and CandleIndex + 1, so the last base argument is CandleIndex
            /// + 2.
            /// </summary>
            public cond_27(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 2)
            {
                ID = 27;
                Name = "Объем свечи больше объема пред. свечи на заданные проценты";
                CurveSelection = false;
                Fields = new string[] { "Volume_perc" };
                Description = "VOLUME[ i ] > VOLUME[ i+1 ] * (1 + Коэффициент/100)";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                var Volume_perc = P.getControlValue<decimal>("Volume_perc"); // коэффициент объемов свечи в %
                // Example: a previous volume of 1000 and 20% require a current volume above 1200.
                // At 0% any volume above the previous bar's fires, and an equal volume does not.
                if (P.CANDLE[CandleIndex].Volume <= P.CANDLE[CandleIndex + 1].Volume * (1 + Volume_perc / 100))
                    return false; // выйти

                return true;
            }
        }

        // Объем свечи меньше объема пред. свечи на заданные проценты (снижение мощности)
        public class cond_29 : IndCondition
        {
            /// <summary>
            /// Reads bars CandleIndex and CandleIndex + 1, so the last base argument is CandleIndex
            /// + 2.
            /// </summary>
            public cond_29(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 2)
            {
                ID = 29;
                Name = "Объем свечи меньше объема пред. свечи на заданные проценты";
                CurveSelection = false;
                Fields = new string[] { "Volume_perc" };
                Description = "VOLUME[ i ] < VOLUME[ i+1 ] * (1 - Коэффициент/100)";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                var Volume_perc = P.getControlValue<decimal>("Volume_perc"); // коэффициент объемов свечи в %
                // Example: a previous volume of 1000 and 20% require a current volume below 800.
                // At 100% the threshold is 0, which no non-negative volume can go below.
                if (P.CANDLE[CandleIndex].Volume >= P.CANDLE[CandleIndex + 1].Volume * (1 - Volume_perc / 100))
                    return false; // выйти

                return true;
            }
        }

        // Рост оборота (Кол-во контрактов в GetItem таблицы «Текущих торгов» — для фьючерсов и опционов)
        public class cond_31 : IndCondition
        {
            /// <summary>
            /// Timed samples of the NumTrades parameter, trimmed on each call to the last
            /// Volume_change_time seconds. They are cleared when the day changes.
            /// </summary>
            private List<PointPair> ParamHistory = new List<PointPair>();

            // дата обновления локальных данных
            private DateTime lastDate = DateTime.Now;

            public cond_31(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 1)
            {
                ID = 31;
                Name = "Рост оборота (количества) за временной интервал";
                CurveSelection = false;
                Fields = new string[] { "Volume_change_value", "Volume_change_time" };
                Description = "Текущий оборот > оборота, который был n секунд назад. Используется значение поля \"Общ. кол-во\" (\"Количество во всех сделках\") таблицы текущих торгов. Внимание! Индекс свечи не учитывается";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                // в новый день обнулить все локальные данные
                if (lastDate.Day != P.SeverTime.Day)
                {
                    // Runs when the day of the month of server time differs from the remembered
                    // date, so samples from the previous day are dropped before a new window
                    // starts.
                    lastDate = P.SeverTime;
                    ParamHistory.Clear();
                }

                // текущий оборот
                var Param_numtrades = P.Data.getParam<decimal>(SecurityParams.NumTrades);
                // The threshold is compared strictly further down, so the default 1 needs a rise
                // of more than 1.
                var Param_change_value = P.getControlValue<decimal>("Volume_change_value");

                // значение заданного временного интервала в секундах
                var Param_change_time = P.getControlValue<decimal>("Volume_change_time");

                // сохраняем историю цен
                ParamHistory.Add(new PointPair(P.SeverTime, Param_numtrades));

                // фильтруем старые точки по дате
                if (ParamHistory.Count > 1)
                {
                    // Same trimming as cond_13. The sample just added has the current time and
                    // always survives, so First() below has an element.
                    ParamHistory.RemoveAll(a => a.Date < P.SeverTime.AddSeconds(-(int)Param_change_time));
                }

                // первая точка
                var first_point = ParamHistory.First();

                // заданный интервал с периодом + 2 сек
                var delta_time = P.SeverTime.AddSeconds(-(int)Param_change_time) - first_point.Date;

                // Same 2-second rule as cond_13: the oldest kept sample must lie within 2 seconds
                // of exactly one window ago.
                if (Param_change_value > 0 && Math.Abs(delta_time.TotalMilliseconds) <= 2000)
                {
                    var delta_value = Param_numtrades - first_point.Value;
                    // Strictly greater and positive. Example: an oldest value of 5000 and a
                    // threshold of 1; a current value of 5002 fires, and 5001 does not.
                    if (Math.Abs(delta_value) > Param_change_value && delta_value > 0)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        // Рост открытых позиций (Кол-во откр.поз. в GetItem таблицы «Текущих торгов» — для фьючерсов и опционов)
        public class cond_33 : IndCondition
        {
            /// <summary>
            /// Timed open-interest samples with the same day reset and trimming as cond_31, kept in
            /// this instance's own list.
            /// </summary>
            private List<PointPair> ParamHistory = new List<PointPair>();

            // дата обновления локальных данных
            private DateTime lastDate = DateTime.Now;

            public cond_33(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 1)
            {
                ID = 33;
                Name = "Рост количества открытых позиций за временной интервал";
                CurveSelection = false;
                Fields = new string[] { "NumContr_change_value", "NumContr_change_time" };
                Description = "Текущие открытые позиции > открытых позиций, которые были n секунд назад. Используется значение поля \"Кол-во откр. поз.\" (\"Количество открытых позиций\") таблицы текущих торгов. Внимание! Индекс свечи не учитывается";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                // в новый день обнулить все локальные данные
                if (lastDate.Day != P.SeverTime.Day)
                {
                    lastDate = P.SeverTime;
                    ParamHistory.Clear();
                }

                // текущий оборот
                var Param_OPENPOSITION = P.Data.getParam<decimal>(SecurityParams.OpenPosition);
                // A zero OpenPosition value falls back to IncludeInOIMax, the branch the code
                // marks for options.
                if (Param_OPENPOSITION == 0)
                {
                    Param_OPENPOSITION = P.Data.getParam<decimal>(SecurityParams.IncludeInOIMax); // опционы
                }

                var Param_change_value = P.getControlValue<decimal>("NumContr_change_value");

                // значение заданного временного интервала в секундах
                var Param_change_time = P.getControlValue<decimal>("NumContr_change_time");

                // сохраняем историю цен
                ParamHistory.Add(new PointPair(P.SeverTime, Param_OPENPOSITION));

                // фильтруем старые точки по дате
                if (ParamHistory.Count > 1)
                {
                    ParamHistory.RemoveAll(a => a.Date < P.SeverTime.AddSeconds(-(int)Param_change_time));
                }

                // первая точка
                var first_point = ParamHistory.First();

                // заданный интервал с периодом + 2 сек
                var delta_time = P.SeverTime.AddSeconds(-(int)Param_change_time) - first_point.Date;

                if (Param_change_value > 0 && Math.Abs(delta_time.TotalMilliseconds) <= 2000)
                {
                    var delta_value = Param_OPENPOSITION - first_point.Value;
                    // Example: a threshold of 10 and an oldest sample of 2000; a current value of
                    // 2011 fires, and 2010 does not.
                    if (Math.Abs(delta_value) > Param_change_value && delta_value > 0)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        // Снижение открытых позиций (Кол-во откр.поз. в GetItem таблицы «Текущих торгов» — для фьючерсов и опционов)
        public class cond_34 : IndCondition
        {
            /// <summary>
            /// Separate list from cond_33, so the rise and fall rules keep independent windows.
            /// </summary>
            private List<PointPair> ParamHistory = new List<PointPair>();

            // дата обновления локальных данных
            private DateTime lastDate = DateTime.Now;

            public cond_34(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 1)
            {
                ID = 34;
                Name = "Снижение количества открытых позиций за временной интервал";
                CurveSelection = false;
                Fields = new string[] { "NumContr_change_value", "NumContr_change_time" };
                Description = "Текущие открытые позиции < открытых позиций, которые были n секунд назад. Используется значение поля \"Кол-во откр. поз.\" (\"Количество открытых позиций\") таблицы текущих торгов. Внимание! Индекс свечи не учитывается";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                // в новый день обнулить все локальные данные
                if (lastDate.Day != P.SeverTime.Day)
                {
                    lastDate = P.SeverTime;
                    ParamHistory.Clear();
                }

                // текущий оборот
                var Param_OPENPOSITION = P.Data.getParam<decimal>(SecurityParams.OpenPosition);
                if (Param_OPENPOSITION == 0)
                {
                    Param_OPENPOSITION = P.Data.getParam<decimal>(SecurityParams.IncludeInOIMax); // опционы
                }

                var Param_change_value = P.getControlValue<decimal>("NumContr_change_value");

                // значение заданного временного интервала в секундах
                var Param_change_time = P.getControlValue<decimal>("NumContr_change_time");

                // сохраняем историю цен
                ParamHistory.Add(new PointPair(P.SeverTime, Param_OPENPOSITION));

                // фильтруем старые точки по дате
                if (ParamHistory.Count > 1)
                {
                    ParamHistory.RemoveAll(a => a.Date < P.SeverTime.AddSeconds(-(int)Param_change_time));
                }

                // первая точка
                var first_point = ParamHistory.First();

                // заданный интервал с периодом + 2 сек
                var delta_time = P.SeverTime.AddSeconds(-(int)Param_change_time) - first_point.Date;

                if (Param_change_value > 0 && Math.Abs(delta_time.TotalMilliseconds) <= 2000)
                {
                    var delta_value = Param_OPENPOSITION - first_point.Value;
                    // Requires a drop strictly larger than the threshold. Example: a threshold of
                    // 10 and an oldest sample of 2000; 1989 fires, and 1990 does not.
                    if (Math.Abs(delta_value) > Param_change_value && delta_value < 0)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        // Количество открытых позиций выше заданного значения
        public class cond_35 : IndCondition
        {
            /// <summary>
            /// No history is kept: each call compares the current value with the limit.
            /// </summary>
            public cond_35(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 1)
            {
                ID = 35;
                Name = "Количество открытых позиций больше заданного значения";
                CurveSelection = false;
                Fields = new string[] { "NumContr_value" };
                Description = "Текущие открытые позиции > заданного лимита открытых позиций. Используется значение поля \"Кол-во откр. поз.\" (\"Количество открытых позиций\") таблицы текущих торгов. Внимание! Индекс свечи не учитывается";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                // текущий оборот
                var Param_OPENPOSITION = P.Data.getParam<decimal>(SecurityParams.OpenPosition);
                if (Param_OPENPOSITION == 0)
                {
                    Param_OPENPOSITION = P.Data.getParam<decimal>(SecurityParams.IncludeInOIMax); // опционы
                }

                var Param_NumContr = P.getControlValue<decimal>("NumContr_value"); // число контрактов

                // Strict comparison. With the same zero-to-IncludeInOIMax fallback, a limit of
                // 5000 needs 5001 or more.
                if (Param_OPENPOSITION > Param_NumContr)
                {
                    return true;
                }

                return false;
            }
        }

        // Количество открытых позиций ниже заданного значения
        public class cond_36 : IndCondition
        {
            /// <summary>
            /// Single-value comparison like cond_35, with no state.
            /// </summary>
            public cond_36(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 1)
            {
                ID = 36;
                Name = "Количество открытых позиций меньше заданного значения";
                CurveSelection = false;
                Fields = new string[] { "NumContr_value" };
                Description = "Текущие открытые позиции < заданного лимита открытых позиций. Используется значение поля \"Кол-во откр. поз.\" (\"Количество открытых позиций\") таблицы текущих торгов. Внимание! Индекс свечи не учитывается";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                // текущий оборот
                var Param_OPENPOSITION = P.Data.getParam<decimal>(SecurityParams.OpenPosition);
                if (Param_OPENPOSITION == 0)
                {
                    Param_OPENPOSITION = P.Data.getParam<decimal>(SecurityParams.IncludeInOIMax); // опционы
                }

                var Param_NumContr = P.getControlValue<decimal>("NumContr_value"); // число контрактов

                // Strict: a value equal to the limit does not signal.
                if (Param_OPENPOSITION < Param_NumContr)
                {
                    return true;
                }

                return false;
            }
        }

        // Спрэд между лучшими спросом и предложением больше заданного значения
        public class cond_37 : IndCondition
        {
            /// <summary>
            /// Bid and offer come from the current-trade parameters, so CandleIndex plays no part.
            /// </summary>
            public cond_37(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 1)
            {
                ID = 37;
                Name = "Спрэд между лучшими спросом и предложением больше заданного значения";
                CurveSelection = false;
                Fields = new string[] { "Spread_value", "Spread_units" };
                Description = "Разница между ценой лучшего предложения и ценой лучшего спроса строго больше заданного значения в пунктах или процентах. Используются значения полей \"Предл.\" (\"Лучшая цена предложения\") и \"Спрос\" (\"Лучшая цена спроса\") таблицы текущих торгов. Внимание! Индекс свечи не учитывается";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                var secinfo = P.Data.getSecurityInfo();
                // The rule fails when security info is missing or its StepPrice is not positive,
                // even though StepPrice does not enter the spread arithmetic below.
                if (secinfo == null || secinfo.StepPrice <= 0)
                    return false;

                var offer = P.Data.getParam<decimal>(SecurityParams.Offer);
                var bid = P.Data.getParam<decimal>(SecurityParams.Bid);

                var curr_spread_value = toDecimal(P.getControlValue<string>("Spread_value")); // спрэд на указанное значение
                // Items of Spread_units are "Проценты" then "Пунткы", so true here (index 0)
                // selects the percentage comparison.
                var curr_is_pips = P.getControlValue<int>("Spread_units") == 0; // спрэд в процентах

                // если все значения цен больше 0
                if (offer > 0 && bid > 0)
                {
                    if (curr_is_pips) // мультипликатор
                    {
                        // Percentage spread relative to the bid. Example: offer 101 and bid 100
                        // give (1.01 − 1) × 100 = 1, which fires with a value of 0.5.
                        if (((offer / bid) - 1) * 100 > curr_spread_value)
                            return true;
                    }
                    else // вычитатель
                    {
                        // Absolute difference. Example: offer 101.5 and bid 100 give 1.5, which
                        // fires with a value of 1.
                        if (offer - bid > curr_spread_value)
                            return true;
                    }
                }

                return false;
            }
        }

        // Спрэд между лучшими спросом и предложением меньше заданного значения
        public class cond_38 : IndCondition
        {
            /// <summary>
            /// Same inputs and gating as cond_37, with the opposite comparison.
            /// </summary>
            public cond_38(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 1)
            {
                ID = 38;
                Name = "Спрэд между лучшими спросом и предложением меньше заданного значения";
                CurveSelection = false;
                Fields = new string[] { "Spread_value", "Spread_units" };
                Description = "Разница между ценой лучшего предложения и ценой лучшего спроса строго меньше заданного значения в пунктах или процентах. Используются значения полей \"Предл.\" (\"Лучшая цена предложения\") и \"Спрос\" (\"Лучшая цена спроса\") таблицы текущих торгов. Внимание! Индекс свечи не учитывается";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                var secinfo = P.Data.getSecurityInfo();
                if (secinfo == null || secinfo.StepPrice <= 0)
                    return false;

                var offer = P.Data.getParam<decimal>(SecurityParams.Offer);
                var bid = P.Data.getParam<decimal>(SecurityParams.Bid);

                var curr_spread_value = toDecimal(P.getControlValue<string>("Spread_value")); // спрэд на указанное значение
                var curr_is_pips = P.getControlValue<int>("Spread_units") == 0; // спрэд в процентах

                // если все значения цен больше 0
                if (offer > 0 && bid > 0)
                {
                    if (curr_is_pips) // мультипликатор
                    {
                        // Example: offer 100.2 and bid 100 give 0.2%, which fires with a value of
                        // 0.5. A zero or negative bid or offer never reaches this line.
                        if (((offer / bid) - 1) * 100 < curr_spread_value)
                            return true;
                    }
                    else // вычитатель
                    {
                        // Example: offer 100.5 and bid 100 give 0.5, which fires with a value of 1
                        // but not with 0.5.
                        if (offer - bid < curr_spread_value)
                            return true;
                    }
                }

                return false;
            }
        }

        // Предложение первых n строк стакана котировок больше заданного объема
        public class cond_39 : IndCondition
        {
            /// <summary>
            /// The order book comes from P.Data.getQuoteLevel2, so CandleIndex plays no part.
            /// </summary>
            public cond_39(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 1)
            {
                ID = 39;
                Name = "Предложение первых n строк стакана котировок больше заданного объема";
                CurveSelection = false;
                Fields = new string[] { "DOM_rows", "DOM_volume" };
                Description = "Сумма объемов на продажу первых строк, начиная со строки лучшего предложения плюс число заданных строк, строго больше заданного объема. Используются данные стакана котировок. Внимание! Индекс свечи не учитывается";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                var curr_offer = P.Data.getQuoteLevel2(); // стакан котировок
                // Both the book and its Offer array must be present. An empty array simply sums to
                // 0.
                if (curr_offer == null || curr_offer.Offer == null)
                    return false;

                var DOM_rows = P.getControlValue<decimal>("DOM_rows"); // число первых строк стакана
                var DOM_volume = P.getControlValue<decimal>("DOM_volume"); // заданный объем

                // Takes the first DOM_rows entries of Offer in the order the array holds them,
                // without sorting. Fewer entries than requested just sum what exists. Example:
                // quantities 10, 20 and 30 with 2 rows give 30, which fires only if DOM_volume is
                // below 30.
                var sum_get_offers = curr_offer.Offer.Take((int)DOM_rows).Sum(a => a.Quantity);
                if (sum_get_offers > DOM_volume)
                    return true;

                return false;
            }
        }

        // Спрос первых n строк стакана котировок больше заданного объема
        public class cond_40 : IndCondition
        {
            /// <summary>
            /// Same inputs as cond_39, applied to the Bid side.
            /// </summary>
            public cond_40(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 1)
            {
                ID = 40;
                Name = "Спрос первых n строк стакана котировок больше заданного объема";
                CurveSelection = false;
                Fields = new string[] { "DOM_rows", "DOM_volume" };
                Description = "Сумма объемов на покупку первых строк, начиная со строки лучшего спроса плюс число заданных строк, строго больше заданного объема. Используются данные стакана котировок. Внимание! Индекс свечи не учитывается";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                var curr_offer = P.Data.getQuoteLevel2(); // стакан котировок
                if (curr_offer == null || curr_offer.Bid == null)
                    return false;

                var DOM_rows = P.getControlValue<decimal>("DOM_rows"); // число первых строк стакана
                var DOM_volume = P.getControlValue<decimal>("DOM_volume"); // заданный объем

                // Bids are sorted by price, highest first, before taking rows, so the
                // highest-priced DOM_rows entries are summed regardless of the array's order.
                var sum_get_offers = curr_offer.Bid.OrderByDescending(a => a.Price).Take((int)DOM_rows).Sum(a => a.Quantity);
                if (sum_get_offers > DOM_volume)
                    return true;

                return false;
            }
        }

        // Предложение первых n шагов цены стакана котировок больше заданного объема
        public class cond_41 : IndCondition
        {
            /// <summary>
            /// Uses the price distance from the first offer instead of a row count.
            /// </summary>
            public cond_41(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 1)
            {
                ID = 41;
                Name = "Предложение первых n шагов цены стакана котировок больше заданного объема";
                CurveSelection = false;
                Fields = new string[] { "DOM_steps", "DOM_volume" };
                Description = "Сумма объемов на продажу первых цен, начиная с цены лучшего предложения плюс число заданных шагов цены, строго больше заданного объема. Используются данные стакана котировок. Внимание! Индекс свечи не учитывается";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                var curr_offer = P.Data.getQuoteLevel2(); // стакан котировок
                // The Length check matters because Offer[0] is read below.
                if (curr_offer == null || curr_offer.Offer == null || curr_offer.Offer.Length == 0)
                    return false;

                var secinfo = P.Data.getSecurityInfo();
                if (secinfo == null || secinfo.StepPrice <= 0)
                    return false;

                // A DOM_steps of 0 limits the sum to offers priced at or below the first offer's
                // price.
                var DOM_steps = P.getControlValue<decimal>("DOM_steps"); // число первых шагов цены
                var DOM_volume = P.getControlValue<decimal>("DOM_volume"); // заданный объем

                // цена до которой надо анализировать
                var maxOffer = curr_offer.Offer[0].Price + (DOM_steps * secinfo.StepPrice);

                // The cut-off is the price of Offer[0] plus DOM_steps price steps. Every offer at
                // or below it is summed, wherever it sits in the array. Example: Offer[0] at
                // 100.0, StepPrice 0.5 and 4 steps include entries priced up to 102.0.
                var sum_get_offers = curr_offer.Offer.Where(a => a.Price <= maxOffer).Sum(a => a.Quantity);
                if (sum_get_offers > DOM_volume)
                    return true;

                return false;
            }
        }

        // Спрос первых n шагов цены стакана котировок больше заданного объема
        public class cond_42 : IndCondition
        {
            /// <summary>
            /// Uses a price distance on the Bid side.
            /// </summary>
            public cond_42(int CandleIndex, int CurveIndex) : base(IndicatorType.Price, CandleIndex, CurveIndex, CandleIndex + 1)
            {
                ID = 42;
                Name = "Спрос первых n шагов цены стакана котировок больше заданного объема";
                CurveSelection = false;
                Fields = new string[] { "DOM_steps", "DOM_volume" };
                Description = "Сумма объемов на покупку первых цен, начиная с цены лучшего спроса минус число заданных шагов цены, строго больше заданного объема. Используются данные стакана котировок. Внимание! Индекс свечи не учитывается";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                var curr_offer = P.Data.getQuoteLevel2(); // стакан котировок
                // The Length check matters because the last element of Bid is read below.
                if (curr_offer == null || curr_offer.Bid == null || curr_offer.Bid.Length == 0)
                    return false;

                var secinfo = P.Data.getSecurityInfo();
                if (secinfo == null || secinfo.StepPrice <= 0)
                    return false;

                var DOM_steps = P.getControlValue<decimal>("DOM_steps"); // число первых шагов цены
                var DOM_volume = P.getControlValue<decimal>("DOM_volume"); // заданный объем

                // цена до которой надо анализировать
                var minBid = curr_offer.Bid[curr_offer.Bid.Length - 1].Price - (DOM_steps * secinfo.StepPrice);

                // The cut-off is the price of the last Bid element minus DOM_steps price steps.
                // Every bid at or above it is summed. Example: a last element at 99.0, StepPrice
                // 0.5 and 4 steps include bids from 97.0 upward.
                var sum_get_offers = curr_offer.Bid.Where(a => a.Price >= minBid).Sum(a => a.Quantity);
                if (sum_get_offers > DOM_volume)
                    return true;

                return false;
            }
        }
    }
}
