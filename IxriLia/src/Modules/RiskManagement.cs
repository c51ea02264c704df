/*
 * Guards a single security and its account against loss and against giving back profit, closing
 * the position and marking the security StoppedByRiskManagement when a limit is hit. OnTimer and
 * OnPositionChanged refresh the current financial results and their running peaks, then
 * CheckSecLosses and CheckAccLosses compare them with the limits in Settings. Both checks end in
 * StopAndClose, which logs once per stop, records the stop date and flips ProfitLossState to
 * Reached. On a later server day the tick resets all peaks and flags, and reactivates a security
 * it had stopped. A change to a limit setting re-runs the matching check so a loosened limit can
 * resume trading at once.
 */
using StrategyInterface;
using System;

namespace IxriLia.Modules
{
    public class RiskManagement : Module, IModule
    {
        public override string Name => "RiskManagement";

        /// <summary>
        /// Unknown means no full tick has run since the last reset or limit edit, NotReached means
        /// ticks ran without a stop, and Reached is set only by StopAndClose.
        /// </summary>
        public enum RiskProfitLossState { Unknown=0, NotReached, Reached }
        public RiskProfitLossState ProfitLossState { get; private set; }

        //результаты бумаги
        decimal SecurityFinancialResults;
// результаты счета
        decimal AccFinancialResults;
        decimal AccFinancialResultsPercent;
        /// <summary>
        /// Highest security result seen since the last Reset; it starts at 0 and only rises, so it
        /// never goes below zero even when results stay negative.
        /// </summary>
        decimal SecMaximumProfit;
    //результаты по счету
        decimal AccMaximumProfit;
        decimal AccMaximumProfitPercent;
        /// <summary>
        /// Set once the result first reaches the profit target and cleared only by Reset; the
        /// trailing profit stop works only while this is true.
        /// </summary>
        bool SecProfitIsReached;
        bool AccProfitIsReached;
        /// <summary>
        /// Server date of the last stop; OnTimer compares it with today to decide when a stopped
        /// security may trade again.
        /// </summary>
        DateTime StoppedDate;
        /// <summary>
        /// Server date of the previous tick, used to spot a new day while the security is not
        /// stopped.
        /// </summary>
        DateTime LastDate;

        public RiskManagement(SettingsManager SM, IModuleDataHelper Data, IModuleTradeHelper Trade, IModuleHelper Helper) : base(SM, Data, Trade, Helper)
        {
            ProfitLossState = RiskProfitLossState.Unknown;
            // Starting one day back means a security that is already StoppedByRiskManagement when
            // this module is created counts as stopped on an earlier day, so the first tick with
            // losses control on reactivates it.
            StoppedDate = Data.ServerDateTime.Date.AddDays(-1);
            LastDate = Data.ServerDateTime.Date;
            SetTimerPeriod(1000);
        }

        public override void OnStart()
        {
            base.OnStart();
        }

        public override void OnStop()
        {
            // Clears peaks and flags so a restarted module does not trail from the peaks of an
            // earlier run.
            Reset();

            base.OnStop();
        }

        /// <summary>
        /// Returns the stop state, peaks and flags to their start values; LastDate is left alone
        /// because OnTimer sets it right after.
        /// </summary>
        private void Reset()
        {
            ProfitLossState = RiskProfitLossState.Unknown;
            StoppedDate = Data.ServerDateTime.Date.AddDays(-1);
            SecurityFinancialResults = 0;
            AccFinancialResults = 0;
            AccFinancialResultsPercent = 0;
            SecMaximumProfit = 0;

            AccMaximumProfit = 0;
            AccMaximumProfitPercent = 0;
    
            SecProfitIsReached = false;

            AccProfitIsReached = false;
        }

        public override void OnTimer()
        {
            // With losses control at 0 nothing is tracked, so peaks and dates stay untouched until
            // it is turned on.
            if (Settings.LossesControl == 0)
                return;

            if (Settings.Status == SecurityStatus.StoppedByRiskManagement)
            {
                //if next day - reset risks levels and change status to Active
                if (StoppedDate.Date < Data.ServerDateTime.Date)
                {
                    // Reset comes first because it also puts ProfitLossState back to Unknown;
                    // otherwise the Reached state would make the next check return true at once
                    // for a flat position.
                    Reset();
                    ChangeSecurityStatus(SecurityStatus.Active);
                }
            }
            else if (LastDate < Data.ServerDateTime.Date)
            {
                //new day without a stop - clear the previous day's peaks
                Reset();
            }
            // Updated after the day checks so each branch above sees the previous tick's date.
            LastDate = Data.ServerDateTime.Date;

            // Both results are refreshed before any check, so the account check uses values from
            // this same tick.
            UpdateSecFinancialResult();
            UpdateAccFinancialResults();

            //if CheckSecLosses(); - returns true -> CheckAccLosses(); - will be not calculated
            //false -> CheckAccLosses();

            if (CheckSecLosses() == false)
                CheckAccLosses();

            // Marks that at least one full check ran with no stop; a stop during this tick already
            // set Reached and is kept.
            if (ProfitLossState == RiskProfitLossState.Unknown)
                ProfitLossState = RiskProfitLossState.NotReached;
            
        }

        /// <summary>
        /// Checks only the security limits, because the account result is refreshed only on the
        /// timer.
        /// </summary>
        public override void OnPositionChanged(IPositionInfo pos)
        {
            if (Settings.LossesControl == 0)
                return;

            UpdateSecFinancialResult();
            CheckSecLosses();
        }

        /// <summary>
        /// Editing a security or account limit clears the Reached state so the next check measures
        /// against the new values; if the security was stopped by this module and the new limit is
        /// no longer breached, it is set Active again.
        /// </summary>
        public override void OnSettingsPropertyChanged(string propertyName, bool isExtended)
        {
            //в случае, если устанавливается новый максимальный убыток или прибыль, то обнуляем состояние достигнутого риска убытка/прибыли
            //и меняем статус с RiskManagement, если он есть, переходит в состояние активен
            if (propertyName == "SecMaxProfit" || propertyName == "SecProfitLoss")
            {
                ProfitLossState = RiskProfitLossState.Unknown;
                if (Settings.Status == SecurityStatus.StoppedByRiskManagement)
                {
                    // A false result means no limit is breached; a true result has already called
                    // StopAndClose, which keeps the security stopped.
                    if (!CheckSecLosses())
                    {
                        ChangeSecurityStatus(SecurityStatus.Active);
                    }
                }
            }
            else if (propertyName == "AccMaxProfit" || propertyName == "AccProfitLoss")
            {
                ProfitLossState = RiskProfitLossState.Unknown;
                if (Settings.Status == SecurityStatus.StoppedByRiskManagement)
                {
                    if (!CheckAccLosses())
                    {
                        ChangeSecurityStatus(SecurityStatus.Active);
                    }
                }
            }

        }

        //обновление результатов для бумаги
        private void UpdateSecFinancialResult()
        {
            this.SecurityFinancialResults = Helper.GetSecurityFinancialResult();
            // Example: results of 40, 120 and then 90 leave the peak at 120, which the trailing
            // stop then measures against.
            if (SecurityFinancialResults > SecMaximumProfit)
            {
                SecMaximumProfit = SecurityFinancialResults;
            }
        }

        private void UpdateAccFinancialResults()
        {

            // Currency and percent results arrive together, and each keeps its own peak, because
            // the account check can use either one.
            var res = Helper.GetAccountFinancialResult();
            AccFinancialResults = res.Currency;
            AccFinancialResultsPercent = res.Percent;
            if (AccFinancialResults > AccMaximumProfit)
            {
                AccMaximumProfit = AccFinancialResults;
            }
            if (AccFinancialResultsPercent > AccMaximumProfitPercent)
            {
                AccMaximumProfitPercent = AccFinancialResultsPercent;
            }
        }

        private bool CheckSecLosses()
        {
           
            if ( Settings.LossesControl == 0)
            {
                return false;
            }
            var position = Data.getPosition();
            // After a stop, once the position is flat, the check reports true without re-reading
            // limits, so the stop holds for the rest of the day.
            if ((ProfitLossState == RiskProfitLossState.Reached)
                && position.Quantity == 0)
            {
                return true;
            }
            //проверка результатов бумаги
            if (Settings.LossesControlBySec)
            {
                // Once the result reaches SecMaxProfit, trailing stays armed even if the result
                // falls back below the target.
                if (!SecProfitIsReached && (SecurityFinancialResults >= Settings.SecMaxProfit))
                {
                    SecProfitIsReached = true;
                }

                // The loss test comes before the trailing test, so when both hold the loss message
                // is the one logged; example: with SecProfitLoss -200, a result of -210 stops the
                // security.
                if (SecurityFinancialResults <= Settings.SecProfitLoss)
                {
                    StopAndClose("Получен максимальный убыток по инструменту в валюте (" + string.Format("{0:F2}", SecurityFinancialResults) + ")");
                    return true;
                }

                // Trailing stop: with SecMaxProfit 100, offset 30 and a peak of 150, a result of
                // 120 (150 - 30) or lower stops the security.
                if(SecProfitIsReached)
                if (SecurityFinancialResults <= (SecMaximumProfit - Settings.SecProfitOffset))
                {
                    StopAndClose("Достигнута максимальная прибыль по инструменту в валюте (" + string.Format("{0:F2}", SecurityFinancialResults) + ")");
                    return true;
                }
            }
            return false;
        }

        private bool CheckAccLosses()
        {
            if (Settings.LossesControl == 0)
            {
                return false;
            }
            var position = Data.getPosition();
            if ((ProfitLossState == RiskProfitLossState.Reached)
                && position.Quantity == 0)
            {
                return true;
            }

            
            //проверка результатов по счету
            if (Settings.LossesControlByAcc)
            {
                // AccLossProfitType 0 compares the currency result and any other value compares
                // the percent result, while the same AccMaxProfit, AccProfitLoss and
                // AccProfitOffset limits serve both modes.
                if (Settings.AccLossProfitType == 0) // в валюте
                {
                    if(!AccProfitIsReached && (AccFinancialResults >= Settings.AccMaxProfit))
                    {
                        AccProfitIsReached = true;
                    }

                    if (AccFinancialResults <= Settings.AccProfitLoss)
                    {
                        StopAndClose("Получен максимальный убыток по счету в валюте (" + string.Format("{0:F2}", AccFinancialResults) + ")");
                        return true;
                    }
                    if (AccProfitIsReached)
                    if (AccFinancialResults <= (AccMaximumProfit - Settings.AccProfitOffset))
                    {
                        StopAndClose("Достигнута максимальная прибыль по счету в валюте (" + string.Format("{0:F2}", AccFinancialResults) + ")");
                        return true;
                    }
                }
                else //в процентах
                {
                    // Percent mode repeats the currency logic with the percent result and its own
                    // peak, so its limits are read as percent values.
                    if(!AccProfitIsReached && (AccFinancialResultsPercent  >= Settings.AccMaxProfit))
                    {
                        AccProfitIsReached = true;
                    }

                    if (AccFinancialResultsPercent <= Settings.AccProfitLoss)
                    {
                        StopAndClose("Получен максимальный убыток по счету в процентах (" + string.Format("{0:F6}", AccFinancialResultsPercent) + ")");
                        return true;
                    }
                    if (AccProfitIsReached)
                    if (AccFinancialResultsPercent <= (AccMaximumProfitPercent - Settings.AccProfitOffset))
                    {
                        StopAndClose("Достигнута максимальная прибыль по инструменту в процентах (" + string.Format("{0:F6}", AccFinancialResultsPercent) + ")");
                        return true;
                    }
                }
            }

            return false;
        }

        private void StopAndClose(string msg)
        {
            // Logging, the Reached state and the stop date are set only on the first call per
            // stop, so repeated checks do not log again or move StoppedDate.
            if (ProfitLossState != RiskProfitLossState.Reached)
            {
                Message(msg, IxriLia.Components.Log.LogIcon.Stop);
                ProfitLossState = RiskProfitLossState.Reached;
                StoppedDate = Data.ServerDateTime.Date;
            }
            //Если убыток превышен, то закрываем открытую позицию
            if (Data.getPosition().Quantity != 0)
            {
                // Closing is attempted on each call while the position is still open, so a close
                // that has not yet taken effect is retried on the next check.
                Trade.TryClosePosition(TransOwner.RiskManagement, "риск менеджмент, закрытие позиций", false, 0);
            }

            // Called on every stop path, so the status is set even when the position was already
            // flat.
            ChangeSecurityStatus(SecurityStatus.StoppedByRiskManagement);
        }
        /// <summary>
        /// Sends every message of this module under the RiskManagement event type.
        /// </summary>
        internal override void Message(string message, IxriLia.Components.Log.LogIcon Icon = IxriLia.Components.Log.LogIcon.None)
        {
            Message( IxriLia.Components.Log.EventType.RiskManagement, message, Icon);
        }
    }

}
