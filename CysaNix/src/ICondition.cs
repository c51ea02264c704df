/*
 * Base condition contract: identity and description properties plus GetResult on an untyped
 * parameter.
 */
namespace CysaNix
{
	public interface ICondition
	{
		int ID { get; }
		string Name { get; }
		ConditionType CondType { get; }
		string Description { get; }

		bool GetResult( object param );
	}
}
