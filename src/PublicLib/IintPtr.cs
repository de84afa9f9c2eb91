/*
 * Control contract that exposes a window handle and text, adds requests, and cancels them by an
 * int tag.
 */
using System;
namespace PublicLib
{
	public interface IintPtr
	{
		#region Public Methods

		void AddRequst();

		IntPtr GetHandle();

		string GetText();

		void CancleRequst(int iTag);

		/// <summary>
		/// 控件跟数据源有连接时，传入数据源对象
		/// </summary>
		void SetM(object ob);

		#endregion
	}
}
