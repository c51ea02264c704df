/*
 * Modifier kinds used by CrossParams. None comes first and so is the zero value.
 */
namespace CysaNix.Config
{
	public enum IndicatorModifier
	{
		None,
		Multiplier,
		Percent,
		Value
	}
}
