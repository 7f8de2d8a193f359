/*
 * Holds one row of the group list: its number and its file name.
 */
namespace SymeRo.DrawVote
{
	public struct GrourpValue
	{
		public string GroupNumber { get; set; }

		public string FileName { get; set; }
	}
}
