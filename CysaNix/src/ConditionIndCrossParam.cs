/*
 * Carries the services and the two indicator value arrays that a cross condition reads;
 * IndCrossCondition.GetResult(object) accepts only this type. All members are set once in the
 * constructor.
 */
using StrategyInterface;

namespace CysaNix
{
    public class ConditionIndCrossParam
    {
        public ISettings Settings { get; }
        public IDataHelper Data { get; }
        public ILogger Log { get; }
        public IHelper Helper { get; }

        //-----------------------------------

        public IIndicatorValueEx[] IND1 { get; }
        public IIndicatorValueEx[] IND2 { get; }

        //-----------------------------------

        public ConditionIndCrossParam(
            ISettings Settings,
            IDataHelper Data,
            ILogger Log,
            IHelper Helper,
            IIndicatorValueEx[] IValues1,
            IIndicatorValueEx[] IValues2
            )
        {
            this.Settings = Settings;
            this.Data = Data;
            this.Log = Log;
            this.Helper = Helper;

            // Arrays are held by reference; IND1 is read through Mod1, IND2 through Mod2.
            this.IND1 = IValues1;
            this.IND2 = IValues2;
        }
    }
}
