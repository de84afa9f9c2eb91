/*
 * Describes a data request or update: its type, code index, server and subscribe flags,
 * subscription id, control, tag and an untyped object.
 */
namespace PublicLib
{
	public struct DataUpdate
	{
		public Struct.RequstType bdataType;
		public Q_Index CodeIndex;
		public bool isUpdateFromServer;
		public bool isSubscribe;
		public bool isCancleSubscribe;
		public int iSubscribeId;
		public IintPtr Control;
		public string sTag;
		public object ob;
	}
}
