namespace IxriLia
{
    /// <summary>
    /// Colour marker of an instrument and of its marker tab. The order matches the tab images
    /// (index = value - 1); the menu items carry the names as text.
    /// </summary>
    public enum MarkerColor
    {
        None,
        Red,
        Blue,
        Green,
        Yellow,
        Purple,
        Cyan,
        Pink
    }
}
