using System.Collections.Generic;

namespace ServerSimulation
{
    /// <summary>
    /// One task's progress in reply form (the client's S2C_TaskInfoMessage).
    /// </summary>
    public class BackTask
    {
        public int taskId;
        public int progress;
        public int targetProgress;
    }

    /// <summary>
    /// The player's open tasks, read by the client as S2C_TaskInfo.
    /// </summary>
    public class S2cTaskInfos
    {
        public List<BackTask> taskInfos = new List<BackTask>();
    }

    /// <summary>
    /// A task reward claim, read by the client as S2C_TaskResult.
    /// </summary>
    public class S2cTaskResult
    {
        public bool success;
        public int taskId;
    }
}
