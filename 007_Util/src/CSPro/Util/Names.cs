/*
 * Declares a public class with no fields, holding only an empty parameterless constructor.
 */
namespace CSPro.Util
{
	public class Names
	{
		public Names()
		{
		}
	}
}
