/*
 * Declares an empty class whose only member is a public no-argument constructor.
 */
namespace Brivenor.Util.Doc
{
	public class Stub
	{
		public Stub()
		{
		}
	}
}
