namespace ServerSimulation
{
    /// <summary>
    /// Result codes of successful role, sign-in and backpack actions.
    /// </summary>
    public class PlayerRoleConstant
    {
        public const int LEVEL_SUCCESS = 0;
        public const int STAR_SUCCESS = 0;
        public const int LEVEL_ENERGYCAN_NOT_ENOUGH = 7054;
    }

    public class SignInConstant
    {
        public const int SIGN_IN_SUCCESS = 0;
    }

    public class BackPackConstant
    {
        public const int BACKPACK_ACTION_SUCCESS = 0;
    }
}
