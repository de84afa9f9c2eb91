/*
 * Subject side of the observer pattern: it attaches and detaches observers, and Notify passes them
 * a code.
 */
using System;
namespace PublicLib
{
	public interface ISubject
	{
		void Attach(IObserver observer);

		void Notify(string code);

		void Detach(IObserver observer);
	}
}
