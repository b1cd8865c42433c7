/*
 * One mail's title and content, both starting as empty strings rather than null.
 */
namespace KBEngine
{
	public class mail
	{
		public string title = "";
		public string content = "";
	}
}
