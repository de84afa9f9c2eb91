/*
 * Pairs an int count with a list of q_dayBase records.
 */
using PublicLib.Struct;
using System.Collections.Generic;
namespace PublicLib
{
	public struct CycleData
	{
		public int iCount;
		public List<q_dayBase> listDay;
	}
}
