/// <summary>
/// Progress record for one task: its id, its current and target progress, and a reward flag.
/// </summary>
public class POTaskData
{
    public POTaskData()
    {

    }

    public int taskId;

    public int progress;

    public int targetProgress;

    public bool isReward;

}
