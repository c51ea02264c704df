/*
 * Kinds of change to a tab: added, changed or deleted.
 */
namespace IxriLia.Components
{
    public enum TabChangedType
    {
        TabAdded,
        TabChanged,
        TabDeleted
    }
}
