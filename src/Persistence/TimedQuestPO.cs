/*
 * Serializable data records for timed quests: a service-level record with a 64-bit watch timestamp
 * and its quest lists, and a per-item record of type, status, counter progress and reward.
 */
using System;
using System.Collections.Generic;

namespace Briletec.Persistence
{
	[Serializable]
    public class TimedQuestServicePO : PersistentObject
    {
		public Int64 WatchedUntilTimestamp;
		public List<TimedQuestListPO> TimedQuestLists = new List<TimedQuestListPO>();
	}

	[Serializable]
	public class TimedQuestItemPO
	{
		public int Type;
		public int Status;
		public int CounterTarget;
		public int Counter;
		public int CounterId;
		public ProductItemPO Reward;
	}

}
