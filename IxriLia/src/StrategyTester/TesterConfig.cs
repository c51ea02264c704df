using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using StrategyInterface;

namespace IxriLia.StrategyTester
{
    /// <summary>
    /// Настройки расчета тестера
    /// </summary>
    public class TesterConfig : ICloneable
    {
        /// <summary>Тип цены исполнения: по цене заявки/сделки или по значению ценового индикатора</summary>
        public class PriceType
        {
            public string Name { get; }
            /// <summary>Идентификатор индикатора (пусто для встроенных типов)</summary>
            public string IndicatorId { get; }
            /// <summary>Номер линии индикатора</summary>
            public int Curve { get; }
            public PriceType(string Name, string IndicatorId = "", int Curve = 0)
            {
                this.Name = Name;
                this.IndicatorId = IndicatorId;
                this.Curve = Curve;
            }
        }

        /// <summary>Стартовый капитал</summary>
        public decimal StartUpCapital { get; set; } = 100000;
        public bool CalculateLongAndShort { get; set; } = true;
        public bool CalculateOnlyLong { get; set; } = true;
        public bool CalculateOnlyShort { get; set; } = true;
        public bool CalculateBuyAndHold { get; set; } = true;
        /// <summary>Размер лота (фондовый рынок)</summary>
        public int MICEX_LotSize { get; set; } = 1;
        /// <summary>Гарантийное обеспечение (срочный рынок)</summary>
        public decimal FORTS_InitialMargin { get; set; }
        /// <summary>Стоимость шага цены (срочный рынок)</summary>
        public decimal FORTS_StepCost { get; set; }
        /// <summary>Шаг цены инструмента</summary>
        public decimal StepPrice { get; set; }
        /// <summary>Индекс в OpenPriceList: 0 - рыночная (лучшая) цена, 1 - цена заявки, далее индикаторы</summary>
        public int OpenPriceType { get; set; }
        public int ClosePriceType { get; set; }
        /// <summary>Проскальзывание в шагах цены</summary>
        public decimal OpenPriceSlippage { get; set; }
        public decimal ClosePriceSlippage { get; set; }
        public decimal StopPriceSlippage { get; set; }

        public BindingList<PriceType> OpenPriceList { get; private set; } = new BindingList<PriceType>();
        public BindingList<PriceType> ClosePriceList { get; private set; } = new BindingList<PriceType>();

        public TesterConfig()
        {
            UpdatePriceTypeList(new List<IndicatorData>());
        }

        /// <summary>
        /// Список типов цен: две встроенные и по одной на каждую линию ценовых индикаторов стратегии
        /// </summary>
        public void UpdatePriceTypeList(List<IndicatorData> Indicators)
        {
            foreach (var list in new[] { OpenPriceList, ClosePriceList })
            {
                list.Clear();
                list.Add(new PriceType("Рыночная цена"));
                list.Add(new PriceType("Цена заявки"));
                foreach (var ind in Indicators.Where(a => a.IsPriceIndicator && a.Itype != IndicatorType.Price && a.Itype != IndicatorType.None))
                {
                    for (int i = 0; i < ind.NamesCurves.Length; i++)
                    {
                        list.Add(new PriceType($"{ind.IndicatorName}: {ind.NamesCurves[i]} ({ind.Id})", ind.Id, i));
                    }
                }
            }
            if (OpenPriceType >= OpenPriceList.Count) OpenPriceType = 0;
            if (ClosePriceType >= ClosePriceList.Count) ClosePriceType = 0;
        }

        public object Clone()
        {
            var c = (TesterConfig)MemberwiseClone();
            c.OpenPriceList = new BindingList<PriceType>(OpenPriceList.ToList());
            c.ClosePriceList = new BindingList<PriceType>(ClosePriceList.ToList());
            return c;
        }
    }
}
