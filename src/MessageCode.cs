/// <summary>
/// Client handler ids used uncast in [MessageHandlerAttribute]. The numbers are those of CustomMessageType.
/// </summary>
public static class MessageCode
{
    /// <summary>
    /// Each value must stay equal to the server's MessageType constant for the same reply (here
    /// LEVEL_SUCCESS), or the handler registered under it never receives that reply.
    /// </summary>
    public const ushort RoleLevelUpSucceed = CustomMessageType.PLAYER_ROLE_LEVELUP_SUCCED;
    public const ushort RoleLevelUpFail = CustomMessageType.PLAYER_ROLE_LEVELUP_FAIL;
    public const ushort RoleStarLevelUpSucceed = CustomMessageType.PLAYER_ROLE_STARLEVELUP_SUCCED;
    public const ushort RoleStarUpFail = CustomMessageType.PLAYER_ROLE_STARUP_FAIL;
    public const ushort RolesAllLevel = CustomMessageType.PLAYER_ROLE_ALLLEVEL_SUCCED;
    public const ushort RolesAllLevelTest = CustomMessageType.PLAYER_ROLE_ALLLEVEL_RESULTCODE_SUCCED;
    public const ushort RecruitRole = CustomMessageType.ROLE_RECRUIT_RESULT;
    public const ushort UpdateRoleInfo = CustomMessageType.PLAYER_ROLEINFO_UPDATE;
    public const ushort UpdateRoleAfterStarUp = CustomMessageType.ROLE_STARUP_UPDATE;

    /// <summary>
    /// Same numbers as MessageType.TASK_INFO and TASK_REWARD.
    /// </summary>
    public const ushort InitTaskInfo = CustomMessageType.TASK_GETTASKINFO;
    public const ushort GetRewardResult = CustomMessageType.TASK_GETREWARD;

    /// <summary>
    /// VipPackageInfo shares its number with MessageType.VIP_REWARD_GET.
    /// </summary>
    public const ushort VIPInfo = CustomMessageType.VIP_GETINFO;
    public const ushort GetVipPackageSucces = CustomMessageType.VIP_PACK_GET;
    public const ushort VipPackageInfo = CustomMessageType.VIP_PACKAGE_GET_INFO;
}
