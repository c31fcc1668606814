namespace ServerSimulation
{
    /// <summary>
    /// Shared codes: reward and price types (the client's eMallType numbers, 5 = hero), the skill
    /// trigger type of score items, the hero level cap, and the star condition types (the client's
    /// eStarCondition numbers).
    /// </summary>
    public class GeneralConstant
    {
        public const int COIN = 1;
        public const int ENERGYCAN = 2;
        public const int POWER = 3;
        public const int ITEM = 4;
        public const int HERO = 5;
        public const int SCORE = 9;

        public const int MAX_LEVEL = 99;

        public const int KILL_BOSS = 1;
        public const int REBORN_TIME = 2;
        public const int GET_HIT = 3;
        public const int SCENE_SCORE = 4;
        public const int COMBO_TIME = 5;
        public const int KILL_BOSS_TIME = 6;
        public const int KILL_ENERMY_TYPE = 7;
        public const int GET_ITEM = 8;
    }
}
