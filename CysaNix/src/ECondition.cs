/*
 * Provides two abstract bases for indicator conditions. IndCondition holds one condition's
 * identity and its candle and curve selection, routes an untyped GetResult call to the typed
 * override, and offers lenient string-to-number helpers. ConditionOfindicatorBase describes one
 * indicator: it resolves the indicator's curve count and price flag, and validates a
 * ConditionIndParam's indicator rows through CheckData. During construction it also fills
 * ConditionList by reflection with each applicable condition type. Because LoadConditions runs
 * inside the base constructor, IndType and CustomIndicatorID are assigned before the call, and
 * derived constructor bodies have not yet run when the conditions are created.
 */
using StrategyInterface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CysaNix
{
    /// <summary>
    /// Concrete conditions derive from this and implement the typed GetResult; the protected
    /// setters let them set ID, Name and the other descriptive properties.
    /// </summary>
    public abstract class IndCondition : IConditionInd
    {
        #region Свойства
        public int ID { get; protected set; }
        public string Name { get; protected set; }
        public string Description { get; protected set; }
        public string TreeNodeName { get; protected set; }
        public ConditionType CondType { get; }
        public IndicatorType Indicator { get; protected set; }
        public int CustomIndicatorID { get; protected set; }
        public int CandleIndex { get; protected set; }
        public bool CandleSelection { get; protected set; }
        public int CurveIndex { get; protected set; }
        public bool CurveSelection { get; protected set; }
        public int Candles { get; protected set; }
        public string[] Fields { get; protected set; }
        public IndicatorType[] ExceptIndicators { get; protected set; }
        #endregion

        #region Конструкторы
        /// <summary>
        /// Starts every condition as an indicator-type condition with empty description, tree node
        /// name, field and exclusion lists, and with candle and curve selection enabled. Empty
        /// arrays instead of null let LoadConditions call Contains on ExceptIndicators without a
        /// null check.
        /// </summary>
        public IndCondition(IndicatorType Indicator, int CustomIndicatorID, int CandleIndex, int CurveIndex, int Candles)
        {
            this.Indicator = Indicator;
            this.CustomIndicatorID = CustomIndicatorID;
            this.CandleIndex = CandleIndex;
            this.CurveIndex = CurveIndex;
            this.Candles = Candles;
            this.CondType = ConditionType.indicator;
            this.Description = string.Empty;
            this.TreeNodeName = string.Empty;
            this.CandleSelection = true;
            this.CurveSelection = true;
            this.Fields = new string[] { };
            this.ExceptIndicators = new IndicatorType[] { };
        }
        /// <summary>
        /// Shortcut for built-in indicators: CustomIndicatorID becomes 0.
        /// </summary>
        public IndCondition(IndicatorType Indicator, int CandleIndex, int CurveIndex, int Candles) : this(Indicator, 0, CandleIndex, CurveIndex, Candles) { }
        #endregion

        #region Помощники
        /// <summary>
        /// Entry point for callers that hold only an object. Any argument that is not a
        /// ConditionIndParam, null included, raises ArgumentException instead of returning false.
        /// </summary>
        public bool GetResult(object param)
        {
            if (param is ConditionIndParam P)
            {
                return GetResult(P);
            }
            throw new ArgumentException("Параметр не является типом ConditionIndParam", nameof(param));
        }
        public abstract bool GetResult(ConditionIndParam P);

        /// <summary>
        /// Returns 0 for an empty string, for null and for any text that does not parse, because
        /// TryParse leaves its out value at 0 on failure. NumberStyles.Any with the current UI
        /// culture accepts signs, group separators, currency symbols and exponents, so "1,5" reads
        /// as 1.5 under a culture whose decimal separator is a comma.
        /// </summary>
        public decimal toDecimal(string str)
        {
            // Пустая строка
            if (str == string.Empty) { return 0; }
            // Значение по умолчанию
            decimal ret = 0;
            // Пробуем распарсить текущую строку
            decimal.TryParse(str, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentUICulture, out ret);
            return ret;
        }

        /// <summary>
        /// Same fallback to 0 as toDecimal, but parses with the default integer style and the
        /// current culture, so "12.0" or "1 000" also yield 0.
        /// </summary>
        public int toInt(string str)
        {
            // Пустая строка
            if (str == string.Empty) { return 0; }
            // Значение по умолчанию
            int ret = 0;
            // Пробуем распарсить текущую строку
            int.TryParse(str, out ret);
            return ret;
        }

        public override string ToString()
        {
            return Name;
        }
        #endregion
    }

    public abstract class ConditionOfindicatorBase : IConditionOfindicator
    {
        public IndicatorType IndType { get; protected set; }
        public int CustomIndicatorID { get; protected set; }
        public int CurvesCount { get; protected set; }

        public bool IsPriceIndicator { get; protected set; }
        public List<IConditionInd> ConditionList { get; }
        public List<string> NamesCurves { get; }

        /// <summary>
        /// Builds the identifier text box from the indicator type, a caption naming it, and the
        /// type name in upper case.
        /// </summary>
        public virtual S_GraphID_TextBox GetIndGraphID()
        {
            return new S_GraphID_TextBox(IndType, $"Идентификатор {IndType}:", IndType.ToString().ToUpper());
        }
        /// <summary>
        /// Indicators without extra settings get an empty control set; derived types can override
        /// this.
        /// </summary>
        public virtual Dictionary<string, S_Control> GetControls()
        {
            return new Dictionary<string, S_Control>();
        }
        /// <summary>
        /// Default check: curve count and the all-zero test only.
        /// </summary>
        public virtual bool CheckData(ConditionIndParam P, out string Error)
        {
            return CheckData(P, out Error, false, false);
        }
        public bool CheckData(ConditionIndParam P, out string Error, bool NotZero)
        {
            return CheckData(P, out Error, NotZero, false);
        }
        /// <summary>
        /// Runs up to three checks in order and reports the first failure in Error. First, every
        /// row of P.IND must have exactly CurvesCount lines. Second, unless AllowAllZero is set,
        /// the sum over all rows and lines must not be 0. Third, with NotZero, no single row may
        /// sum to 0. For example, CurvesCount 3 and a row with 2 lines gives "(2 линии из 3)". An
        /// empty P.IND passes the first and third checks but fails the second, because its sum is
        /// 0.
        /// </summary>
        public bool CheckData(ConditionIndParam P, out string Error, bool NotZero, bool AllowAllZero)
        {
            Error = string.Empty;
            string reason = "Некорректные значения индикатора";
            string suffix = "Проверьте параметры (идентификаторы) в МТС и на графиках в QUIK.";

            if (P.IND.Any(a => a.Length != CurvesCount))
            {
                Error = $"{reason} {IndType} ({P.IND.First(a => a.Length != CurvesCount).Length} линии из {CurvesCount}). {suffix}";
                return false;
            }

            if (!AllowAllZero)
            {
                if (P.IND.Sum(a => a.Values.Sum(v => v.Value)) == 0)
                {
                    Error = $"{reason} {IndType} (все значения равны 0). {suffix}";
                    return false;
                }
            }

            if (NotZero)
            {
                if (P.IND.Any(a => a.Values.Sum(v => v.Value) == 0))
                {
                    Error = $"{reason} {IndType} (часть значений равна 0). {suffix}";
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Used for a custom indicator. The type is fixed to CustomIndicator, and the curve count and
        /// price flag come from the caller.
        /// </summary>
        public ConditionOfindicatorBase(int CustomIndicatorID, int CurvesCount, bool IsPriceIndicator)
        {
            this.IndType = IndicatorType.CustomIndicator;
            this.CustomIndicatorID = CustomIndicatorID;
            this.CurvesCount = CurvesCount;
            this.IsPriceIndicator = IsPriceIndicator;
            this.ConditionList = new List<IConditionInd>();
            this.NamesCurves = new List<string>();
            // Runs last because LoadConditions reads IndType and CustomIndicatorID. GetType()
            // returns the runtime derived type, so that type's nested condition classes are the
            // ones found.
            LoadConditions(this.GetType());
        }

        public ConditionOfindicatorBase(IndicatorType IndType)
        {
            this.IndType = IndType;
            // Built-in indicators have no custom ID, so conditions with four parameters receive 0.
            this.CustomIndicatorID = 0;
            IndicatorTypeAttribute ind_attr = AttributeHelper.GetEnumValueAttribute<IndicatorTypeAttribute>(IndType);
            // Without an IndicatorTypeAttribute on the enum value, the indicator is treated as a
            // single-curve, non-price indicator.
            this.CurvesCount = ind_attr?.CurvesCount ?? 1;
            this.IsPriceIndicator = ind_attr?.IsPriceIndicator ?? false;
            this.ConditionList = new List<IConditionInd>();
            this.NamesCurves = new List<string>();
            LoadConditions(this.GetType());
        }

        /// <summary>
        /// Collects the concrete IConditionInd types nested in this type, plus every such type in
        /// the CysaNix.IndConditionUniversal namespace of this assembly. A type is
        /// instantiated only when it has exactly one public constructor, in one of the three shapes
        /// below. Any other type is skipped silently.
        /// </summary>
        protected void LoadConditions(Type type)
        {
            // GetNestedTypes() without binding flags returns public nested types only.
            List<Type> types = type.GetNestedTypes().Where(a => a.IsClass && !a.IsAbstract && typeof(IConditionInd).IsAssignableFrom(a)).ToList();

            // Подгрузим общие условия
            Type[] universal_types = System.Reflection.Assembly.GetExecutingAssembly().GetTypes().Where(t => t.IsClass && !t.IsAbstract && typeof(IConditionInd).IsAssignableFrom(t) && t.Namespace == "CysaNix.IndConditionUniversal").ToArray();
            types.AddRange(universal_types);

            foreach (Type ct in types)
            {
                // GetConstructors() lists public instance constructors only, so a type with a
                // second public constructor is skipped entirely.
                System.Reflection.ConstructorInfo[] constructors = ct.GetConstructors();
                if (constructors.Length == 1)
                {
                    System.Reflection.ParameterInfo[] PARAMS = constructors[0].GetParameters();

                    if (PARAMS.Length == 2 && PARAMS[0].ParameterType == typeof(int) && PARAMS[1].ParameterType == typeof(int))
                    {
                        // Two-int shape: created with 0, 0 and added without consulting
                        // ExceptIndicators.
                        IConditionInd ind = Activator.CreateInstance(ct, new object[] { 0, 0 }) as IConditionInd;
                        this.ConditionList.Add(ind);
                    }
                    else if (PARAMS.Length == 3 && PARAMS[0].ParameterType == typeof(IndicatorType) && PARAMS[1].ParameterType == typeof(int) && PARAMS[2].ParameterType == typeof(int))
                    {
                        // Three-parameter shape receives this indicator's type and two zeros. The
                        // instance is kept only if its ExceptIndicators does not name this type.
                        IConditionInd ind = Activator.CreateInstance(ct, new object[] { this.IndType, 0, 0 }) as IConditionInd;
                        if (!ind.ExceptIndicators.Contains(this.IndType))
                        {
                            this.ConditionList.Add(ind);
                        }
                    }
                    else if (PARAMS.Length == 4 && PARAMS[0].ParameterType == typeof(IndicatorType) 
                        && PARAMS[1].ParameterType == typeof(int) && PARAMS[2].ParameterType == typeof(int) 
                        && PARAMS[3].ParameterType == typeof(int))
                    {
                        // Four-parameter shape also receives CustomIndicatorID as its second
                        // argument, and the same exclusion filter applies.
                        IConditionInd ind = Activator.CreateInstance(ct, new object[] { this.IndType, this.CustomIndicatorID, 0, 0 }) as IConditionInd;
                        if (!ind.ExceptIndicators.Contains(this.IndType))
                        {
                            this.ConditionList.Add(ind);
                        }
                    }
                }
            }
        }
    }
}
