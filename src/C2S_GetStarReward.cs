/*
 * Request for game/getStarReward, carrying the id of a star reward to claim.
 */
using UnityEngine;

public class C2S_GetStarReward : C2SMessageBase
{
    public int id;

    public C2S_GetStarReward(int _id)
    {
        id = _id;
    }

    public override string GetUrl()
    {
        return "game/getStarReward";
    }
}
