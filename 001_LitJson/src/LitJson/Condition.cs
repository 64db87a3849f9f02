/*
 * Declares an internal five-member enum, numbered zero to four by default.
 */
namespace LitJson
{
	internal enum Condition
	{
		InArray,
		InObject,
		NotAProperty,
		Property,
		Value
	}
}
