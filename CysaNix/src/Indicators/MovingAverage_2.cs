using System;

namespace CysaNix.Indicators
{
    public partial class MovingAverage
    {
        /// <summary>
        /// Значение MA меньше ценового уровня с шагом уровня на заданные пункты
        /// </summary>
        public class cond_2 : IndCondition
        {
            /// <summary>
            /// Starts false, unlike cond_1; in fixed mode the settings-change check sets it on the
            /// first call, but in first-bar mode the start block is skipped and the level begins at
            /// zero.
            /// </summary>
            bool firts_start = false;                           // первый запуск при расчете условия

            private decimal last_price_level;                   // сохраняет последний рассчитанный ценовой уровень
            private decimal first_level_of_price;               // запоминает первый ценовой уровень, если он введен в окне настроек. При изменении, firts_start остается true
            private decimal first_bar_close_price;              // цена закрытия первого бара

            private string sn = "(MA < Уровня) ";     // имя для логов
            /// <param name="CandleIndex">Индекс закрытой свечи для получения индикаторов</param>
            /// <param name="CurveIndex">Индекс кривой сигнала в линиях тренда</param>
            public cond_2(int CandleIndex, int CurveIndex)
                : base(StrategyInterface.IndicatorType.MovingAverage, CandleIndex, CurveIndex, Math.Max(CandleIndex + 1, 3) /*используется 1 и 2 элемент массива котировок*/)
            {
                ID = 2;
                Name = "Значение MA меньше ценового уровня с шагом на заданные пункты";
                CurveSelection = false;

                // Регистрация полей
                Fields = new string[] { "Pips_open", "Pips_close", "Price_level",
                    "Price_level_as_firstbar", "Price_level_opentime", "Price_level_step", "Number_of_steps",
                    "Price_level_calculate", "LogMsg" };

                Description = "Если нет открытой позиции, то сигнал (MA[i] < Текущий уровень - Отступ для открытия), иначе (MA[i] < Текущий уровень - Отступ для закрытия). "
                    + "Минимальный уровень = Ценовой уровень - Шаг уровня * (Число шагов/2), "
                    + "Максимальный уровень = Ценовой уровень + Шаг уровня * (Число шагов/2). "
                    + "Внимание! Получение цены закрытия первого бара идет во время работы программы, обращения к истории котировок нет!";
            }

            public override bool GetResult(ConditionIndParam P)
            {
                // A zero timeframe would also make the minute rounding below divide by zero, so it
                // is rejected first.
                int cs = P.Helper.GetTimeFrame(P.CANDLE);   // временной интервал в графике приложения
                if (cs == 0)
                {
                    P.Log.Error(sn + "Не удалось определить временной интервал графика цены");
                    return false;
                }

                int pos = P.Data.getPosition().Quantity;            // ноль = нет позиции, если больше нуля позиция buy, если меньше нуля - позиция sell

                decimal pips_open = toDecimal(P.getControlValue<string>("Pips_open"));            // Смещение в ценовом выражении для открытия
                decimal pips_close = toDecimal(P.getControlValue<string>("Pips_close"));            // Смещение в ценовом выражении для закрытия
                decimal price_level = toDecimal(P.getControlValue<string>("Price_level"));          // Первый ценовой уровень указанный в настройках

                bool price_level_as_firstbar = (P.getControlValue<int>("Price_level_as_firstbar") == 0 ? false : true);     // Уровень MA по закрытию первого бара
                TimeSpan price_level_opentime = P.getControlValue<DateTime>("Price_level_opentime").TimeOfDay;              // Время открытия первого ценового уровня

                decimal price_level_step = Math.Abs(toDecimal(P.getControlValue<string>("Price_level_step")));   // шаг ценового уровня
                // Half the total count per side: 100 steps in settings gives 50 up and 50 down.
                decimal number_of_steps = Math.Floor(P.getControlValue<decimal>("Number_of_steps") / 2);     // запрошенное число шагов для ценового уровня, целая часть

                int price_level_calculate = P.getControlValue<int>("Price_level_calculate");   // Запрос данных для расчета: 0 - Текущее значение индикатора; 1 - Предыдущее значение индикатора
                bool LogMsg = P.getControlValue<bool>("LogMsg");   // Логировать изменения уровней

                if (price_level_as_firstbar)
                {
                    // today trade only; уровень по цене закрытия первого бара

                    if (cs >= 1440)
                    {
                        P.Log.Error(sn + "Стратегия не рассчитана на работу с дневными барами, если ценовой уровень определяется по цене закрытия первого бара.");
                        return false;
                    }

                    // Обработка первого бара полученных котировок
                    if (first_bar_close_price == 0)
                    {
                        decimal phour = price_level_opentime.Hours;
                        decimal pminute = price_level_opentime.Minutes;

                        // pminute по периоду графика
                        pminute = Math.Floor(pminute / cs) * cs;

                        // phour по двухчасовому периоду графика
                        if (cs == 120)
                        {
                            // On a two-hour chart 11:30 becomes 10:00; the bar must open on an
                            // even hour.
                            phour = Math.Floor(phour / 2) * 2;
                            pminute = 0;
                        }
                        // phour по четырех часовому периоду графика
                        else if (cs == 240)
                        {
                            phour = Math.Floor(phour / 4) * 4;
                            pminute = 0;
                        }

                        // проверка, что текущий закрытый бар, имеет время запрошенное в настройках, если нет - выход до формирования нужного первого бара
                        if (P.CANDLE[1].DateTime.Hour == phour)
                        {
                            if (P.CANDLE[1].DateTime.Minute == pminute)
                            {
                                // Сохранение цены
                                first_bar_close_price = P.CANDLE[1].Close;
                                P.Log.WriteToLog(String.Format(sn + "Цена закрытия первого бара {0}, время первого бара {1}, временной интервал {2} {3}"
                                    , first_bar_close_price, P.CANDLE[1].DateTime.TimeOfDay, cs, cs == 1 ? "минута" : "минут"));
                            }
                        }
                    }

                    // Until the first bar closes the condition stays false.
                    if (first_bar_close_price == 0)
                        return false;   // Расчет ценового уровня по закрытию первого бара не проводился, цена определена:

                    price_level = first_bar_close_price;
                }

                if (price_level <= 0)
                {
                    if (!price_level_as_firstbar)       // Если это не первый бар, будет сбойное сообщение
                        P.Log.Error(String.Format(sn + "Условие не рассчитано на работу с отрицательными ценовыми уровнями {0}", price_level));
                    return false;
                }

                if (P.SecInfo.StepPrice > 0)
                {
                    // Rounds the step down to a multiple of the minimum price step; a step below
                    // one price step becomes 0.
                    price_level_step = Math.Floor(price_level_step / P.SecInfo.StepPrice) * P.SecInfo.StepPrice;  // минимальный шаг цены
                }

                // Если режим переменных уровней, то анализируется смена ценового уровня в Settings и проведение расчета уровней с нуля при изменении
                if (!price_level_as_firstbar)
                {
                    // A changed base level in settings restarts the ladder with a fresh starting
                    // level.
                    if (first_level_of_price != price_level)
                    {
                        if (first_level_of_price > 0)
                        {
                            P.Log.WriteToLog(String.Format(sn + "Ценовой уровень изменен в настройках с {0} на {1}. Лестница уровней будет пересчитана", first_level_of_price, price_level));

                        }

                        first_level_of_price = price_level;
                        firts_start = true;
                    }
                }

                // Определение ценовых уровней
                decimal max_level = price_level + (number_of_steps * price_level_step);
                // Example: base 100, step 0.5, 50 steps per side gives a band of 75 to 125.
                decimal min_level = price_level - (number_of_steps * price_level_step);


                // Определенные индикаторы и проверяемые значения:
                // Расчеты будем проводить со значениями закрытых свечей: CandleIndex

                decimal _ind0 = P.IND[CandleIndex][0];         // Значение основной линии MA
                decimal _ind1 = P.IND[CandleIndex + 1][0];     // Предыдущее значение основной линии MA

                // Рассчитанное значение индикатора для проверки [price_level_calculate]
                decimal _ind2 = P.IND[CandleIndex + price_level_calculate][0];

                // Первый запуск, определение последнего шага в зависимости от расхождения с последним закрытым индикатором
                if (firts_start)
                {
                    decimal dif = 0;

                    if (price_level_step > 0)
                    {
                        // определение целого шага от первого ценового уровня до расчетного
                        dif = Math.Floor(Math.Abs(_ind2 - price_level) / price_level_step) * price_level_step;
                        last_price_level = (_ind2 > price_level ? price_level + dif : price_level - dif);
                    }
                    else
                    {
                        last_price_level = price_level;
                    }

                    // Условия повторного расчета уровня
                    string last_msg = " ";
                    if (max_level < last_price_level)
                    {
                        last_price_level = max_level;
                        last_msg = "Максимальный";
                    }
                    else if (last_price_level < min_level)
                    {
                        last_price_level = min_level;
                        last_msg = "Минимальный";
                    }
                    else
                    {
                        last_msg = "Последний";
                    }

                    if (LogMsg)
                    {
                        string xl = price_level_calculate == 0 ? "Текущее MA" : "Предыдущее MA";
                        P.Log.WriteToLog(sn +
                            "Запуск условия. "
                            + last_msg + " уровень " + last_price_level + " [ "
                            + "базовый=" + price_level + " /MA[" + CandleIndex + "]=" + _ind0 + " /MA[" + (CandleIndex + 1).ToString() + "]=" + _ind1
                            + " /шаг=" + price_level_step + " /число шагов=" + number_of_steps.ToString()
                            + " /макс.уровень=" + max_level + " /мин.уровень=" + min_level + " /пп_откр.=" + pips_open + " /пп_закр.=" + pips_close
                            + " /расчет=" + xl + " ]");
                    }

                    firts_start = false;
                }

                // Unlike cond_1, a non-positive level asks for a fresh start on the next call; in
                // first-bar mode this is what runs the start block after a zero initial level.
                if (last_price_level <= 0)
                {
                    firts_start = true;
                    return false;
                }

                if (number_of_steps > 0)
                {
                    decimal pd = last_price_level;

                    // определение целого шага в соответствии с расчетным уровнем
                    decimal dif = (price_level_step > 0 ? Math.Floor(Math.Abs(_ind2 - last_price_level) / price_level_step) * price_level_step : last_price_level);
                    decimal levelUP = last_price_level + dif;
                    decimal levelDn = last_price_level - dif;

                    // Проба уровня вверх
                    if (_ind2 >= levelUP)
                    {
                        if (max_level < levelUP)            // не больше максимального уровня
                            last_price_level = max_level;
                        else
                            last_price_level = levelUP;
                    }
                    // Проба уровня вниз
                    else if (_ind2 <= levelDn)
                    {
                        if (levelDn < min_level)
                            last_price_level = min_level;   // не меньше заданного минимального уровня
                        else
                            last_price_level = levelDn;
                    }

                    // вывод сообщения о пересчитанном или сохраненном уровне
                    if (LogMsg && last_price_level != pd)
                    {
                        string last_msg;
                        if (min_level == last_price_level)
                        {
                            last_msg = "Минимальный";
                        }
                        else if (last_price_level == max_level)
                        {
                            last_msg = "Максимальный";
                        }
                        else
                        {
                            last_msg = "Новый";
                        }

                        string xl = last_msg + " уровень " + last_price_level + " [ "
                            + "предыдущий=" + pd + " /MA[" + CandleIndex + "]=" + _ind0 + " /MA[" + (CandleIndex + 1).ToString() + "]=" + _ind1
                            + " ]";

                        P.Log.WriteToLog(sn + xl);
                    }
                }

                // Проверка условия при отсутствии открытой позиции
                if (pos <= 0)
                {
                    if (_ind0 < last_price_level - pips_open)     // открытие buy или sell, общий уровень для buy и sell:
                        return true;
                }
                // Проверка условия при наличии открытой позиции
                else
                {
                    if (_ind0 < last_price_level - pips_close)    // закрытие position буы или sell:
                        return true;
                }

                return false;

            }

        }
    }
}
