/*
 * Serializable save data listing completed lessons, empty until lessons are recorded.
 */
using System;
using System.Collections.Generic;

namespace Briletec.Persistence
{
	[Serializable()]
	public class LessonServicePO : PersistentObject
	{
		public List<int> CompletedLessons = new List<int>();
	}
}
