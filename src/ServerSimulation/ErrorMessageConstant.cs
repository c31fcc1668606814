namespace ServerSimulation
{
    /// <summary>
    /// Error codes sent to the client, which shows the ErrorInfo row of the same id. 1, 2, 4, 5,
    /// 5003 and 7062 start the client's own shortage prompts; 7803 is shown nothing.
    /// </summary>
    public class ErrorMessageConstant
    {
        public const int COIN_NOT_ENOUGH = 1;
        public const int CAN_NOT_ENOUGH = 2;
        public const int INTERNAL_ERROR = 3;
        public const int POWER_NOT_ENOUGH = 4;
        public const int GAME_CAN_NOT_ENOUGH = 5;
        public const int GAME_COIN_NOT_ENOUGH = 5003;
        public const int POWER_FULL = 5005;

        public const int ALREADY_SIGN_IN = 5600;
        public const int SIGN_IN_FULL = 5601;
        public const int NO_SIGN_YET = 5603;
        public const int SIGN_ADD_IS_FULL = 5604;

        public const int BACKPACK_ITEM_NOENOUGH = 6001;

        public const int ACTIVITY_NOT_COMPLETED = 7001;
        public const int MAX_LEVEL = 7051;
        public const int STAR_NOT_ENOUGH = 7052;
        public const int LEVEL_NOT_ENOUGH = 7053;
        public const int ITEM_NOT_ENOUGH = 7062;

        public const int DEF_BUFF_NOT_ENOUGH = 7801;
        public const int SCENE_LOCK = 7802;
        public const int MUTI_CALCU = 7803;
        public const int ROOKIE_FINISH = 7804;
        public const int STAR_REWAD_GET_FAIL = 7805;

        public const int REWARD_ALREADY_GET = 7901;
        public const int REWARD_NOT_REACHED = 7902;
    }
}
