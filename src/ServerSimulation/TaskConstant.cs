/*
 * Numbers shared by the task table and task updates. The condition types decide which kind of
 * update feeds a task. The behaviours name how progress is compared with the task's condition
 * value.
 */
namespace ServerSimulation
{
    /// <summary>
    /// Task condition types (TaskInfo conditionType) and comparisons (conditionBehaviour, the
    /// client's eOperation numbers).
    /// </summary>
    public class TaskConstant
    {
        /// <summary>
        /// TaskManager.updateTask matches these values against each row's conditionType.
        /// TaskManager shows no update method for CONDITION_TYPE_RANKING_LIST (7).
        /// </summary>
        public const int CONDITION_TYPE_COMPLETE_LEVEL = 1;
        public const int CONDITION_TYPE_GET_GAME_COINS = 2;
        public const int CONDITION_TYPE_GET_HERO = 3;
        public const int CONDITION_TYPE_GET_SHOP_COINS = 4;
        public const int CONDITION_TYPE_HERO_LEVEL = 5;
        public const int CONDITION_TYPE_INFINITY_SCORE = 6;
        public const int CONDITION_TYPE_RANKING_LIST = 7;
        public const int CONDITION_TYPE_VIP_LEVEL = 8;

        /// <summary>
        /// The comparisons are numbered 1 to 5, with no entry for 0.
        /// </summary>
        public const int CONDITION_BEHAVIOUR_GREATER_THAN = 1;
        public const int CONDITION_BEHAVIOUR_EQUAL_GREATER_THAN = 2;
        public const int CONDITION_BEHAVIOUR_EQUAL = 3;
        public const int CONDITION_BEHAVIOUR_LESS_THAN = 4;
        public const int CONDITION_BEHAVIOUR_EQUAL_LESS_THAN = 5;
    }
}
