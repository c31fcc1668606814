/*
 * Base for a user's task update; subclasses return their condition type, and overwrite defaults to
 * true.
 */
namespace ServerSimulation
{
    public class TaskUpdateData
    {
        public int userId;

        public virtual int getTaskType()
        {
            return 0;
        }

        public virtual bool isOverwrite()
        {
            return true;
        }
    }
}
