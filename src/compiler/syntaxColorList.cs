using System.Collections.Generic;

namespace compiler
{
	/// <summary>
	/// Ordered syntax-colour entries for the formula editor; getAt indexes the order in which nodes
	/// were added.
	/// </summary>
	public class syntaxColorList
	{
		List<syntaxColorNode> colorList = new List<syntaxColorNode>();
		public void reset()
		{
		}
		public void addColorNode(syntaxColorNode node)
		{
		}
		public syntaxColorNode getAt(int index)
		{
			return null;
		}
		public int getCount()
		{
			return 0;
		}
	}
}
