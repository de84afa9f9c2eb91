/*
 * Observer side of the observer pattern; Update receives a code string.
 */
using System;
namespace PublicLib
{
	public interface IObserver
	{
		void Update(string code);
	}
}
