/*
 * Tutorial lesson contract covering an activation check, start and end, and step changes, with
 * LessonFinished passing the lesson itself to listeners.
 */
namespace Briletec
{
	using System;

	public interface ILesson
	{
		LessonType LessonType { get; }
		LessonStep CurrentLessonStep { get; }

		event Action<ILesson> LessonFinished;

		bool CanBeActivated();

		void StartLesson();
		void EndLesson();
		void ChangeLessonStep(LessonStep lessonStep);
		void NextLessonStep();
	}
}
