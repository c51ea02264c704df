using System;

namespace StrategyInterface
{
    /// <summary>
    /// Placed on a strategy class: Disable turns the stop-loss module off for it,
    /// DisableStrategyOrdersManagement keeps the module from managing the strategy's orders.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ModuleStopLossConfigAttribute : Attribute
    {
        public bool Disable { get; set; }

        public bool DisableStrategyOrdersManagement { get; set; }
    }
}
