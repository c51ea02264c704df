namespace IxriLia.Modules
{
    /// <summary>
    /// Модуль торговли инструментом (общая часть - абстрактный класс Module)
    /// </summary>
    public interface IModule
    {
        string Name { get; }
        ModuleState State { get; }
    }
}
