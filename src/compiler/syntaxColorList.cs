/*
 * Keeps syntaxColorNode entries in insertion order; getAt throws for an index outside 0 to
 * getCount()-1, and reset empties the list for reuse.
 */
using System.Collections.Generic;

namespace compiler
{
	public class syntaxColorList
	{
		List<syntaxColorNode> colorList = new List<syntaxColorNode>();
		public void reset()
		{
			colorList.Clear();
		}
		public void addColorNode(syntaxColorNode node)
		{
			colorList.Add(node);
		}
		public syntaxColorNode getAt(int index)
		{
			return colorList[index];
		}
		public int getCount()
		{
			return colorList.Count;
		}
	}
}
