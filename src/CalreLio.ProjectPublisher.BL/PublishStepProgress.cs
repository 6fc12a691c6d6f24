/*
 * Progress percentages on a 0 to 100 scale for each publish step; each step's Finish value sits
 * one below the next step's start, so resources span 30 to 49 and tasks 50 to 89.
 */
namespace CalreLio.ProjectPublisher.BL
{
	public static class PublishStepProgress
	{
		public const int Init = 5;
		public const int CreateProject = 10;
		public const int DeleteTasks = 15;
		public const int LinkProject = 25;
		public const int CreateResources = 30;
		public const int CreateResourcesFinish = 49;
		public const int CreateTasks = 50;
		public const int CreateTasksFinish = 89;
		public const int SetTaskPredecessors = 90;
		public const int SetTaskPredecessorsFinish = 98;
		public const int Calculate = 99;
		public const int Finish = 100;
	}
}
