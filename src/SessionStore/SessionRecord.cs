/*
 * Plain data holder grouping a session's series, state, retry count, completion flag, pending ids
 * and handler.
 */
using System.Collections.Generic;

namespace SessionStore
{
	class SessionRecord
	{
		public DataSeries sourceItem;
		public object state;
		public int retryCount;
		public bool isCompleted;
		public List<int> pendingIds;
		public ValueHandler handler;
	}
}
