using System;
using System.Collections.Generic;

namespace Briletec.Persistence
{
	/// <summary>
	/// Category and status hold enum values as integers for serialization.
	/// </summary>
	[Serializable]
	public class TimedQuestListPO
	{
		public int TimedQuestCategory;
		public int QuestStatus;
		public int RunTimeInDays;
		public ProductItemPO Reward;
		public List<TimedQuestItemPO> QuestList = new List<TimedQuestItemPO>();
	}
}
