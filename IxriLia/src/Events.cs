/*
 * Carries change notifications as three EventArgs types, each holding an integer Id plus what
 * changed: a SecurityStatus transition, a new trade mode, or a GUI property name. Values are fixed
 * in the constructor because the setters are private.
 */
using System;

namespace IxriLia
{
    public class StatusChangedEventArgs : EventArgs
    {
        public int Id { get; private set; }       
        public SecurityStatus OldStatus { get; private set; }
        public SecurityStatus NewStatus { get; private set; }

        /// <summary>
        /// Both old and new status are kept so handlers can react to the transition itself, not
        /// only the resulting state.
        /// </summary>
        public StatusChangedEventArgs(int Id, SecurityStatus OldStatus, SecurityStatus NewStatus)
        {
            this.Id = Id;           
            this.OldStatus = OldStatus;
            this.NewStatus = NewStatus;
        }
    }

    public class TradeModeChangedEventArgs : EventArgs                           
    {
        public int Id { get; private set; }       
        public StrategyInterface.TradeMode Mode { get; private set; }

        public TradeModeChangedEventArgs(int Id, StrategyInterface.TradeMode Mode)
        {
            this.Id = Id;          
            this.Mode = Mode;
        }
    }

    public class GUIDataChangedEventArgs : EventArgs
    {
        public int Id { get; private set; }
        public string PropertyName { get; private set; }
                        
        public GUIDataChangedEventArgs(int id, string propertyName)
        {
            Id = id;
            this.PropertyName = propertyName;
        }
    } 
}
