/*
 * Holds the state of one play session: level id, score and combo, kill and pickup tallies,
 * star-condition counters and the roles on the field. It is a plain class. Its GameStart,
 * GamePause and GameOver flags and its role list are static, so they outlive any instance and are
 * not reset by the constructor. Star progress arrives through the two StarDataChange overloads,
 * which update counters and then refresh MainGameUI when it is shown. Init, StartGame, OverGame,
 * Relive and RoleHorizontalMove are virtual so level types can replace them.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainGameBase
{
    /// <summary>
    /// 校正难度
    /// </summary>
    public int DegreeofDifficulty = 1;
    private static bool m_GameStart;
    /// <summary>
    /// 游戏是否开始
    /// </summary>
    public static bool GameStart
    {
        get { return m_GameStart; }
        set { m_GameStart = value; }
    }

    private static bool m_GamePause;
    /// <summary>
    /// 游戏是否暂停
    /// </summary>
    public static bool GamePause
    {
        get { return m_GamePause; }
        set { m_GamePause = value; }
    }

    private static bool m_GameOver;
    /// <summary>
    /// 游戏是否结束
    /// </summary>
    public static bool GameOver
    {
        get { return m_GameOver; }
        set { m_GameOver = value; }
    }

    private int m_levelID;
    /// <summary>
    /// 当前关卡ID
    /// </summary>
    public int LevelID
    {
        get { return m_levelID; }
    }

    #region 判断是否是地图事件
    /// <summary>
    /// 判断是否是Boss地图
    /// </summary>
    public bool isBoss = false;
    #endregion

    #region 数据统计

    /// <summary>
    /// Boss战设计血量图标
    /// </summary>
    public bool showBossHP = false;
    /// <summary>
    /// 历史最高连击数
    /// </summary>
    private int m_MaxComboNum;
    /// <summary>
    /// 历史最高连击数
    /// </summary>
    public int MaxComboNum
    {
        get { return m_MaxComboNum; }
    }

    private int m_ComboNum;
    /// <summary>
    /// 连击数
    /// </summary>
    public int comboNum
    {
        get { return m_ComboNum; }
        // Writing a combo also raises the record: with a record of 12, setting 15 makes it 15, and
        // setting 0 afterwards leaves it at 15.
        set
        {
            m_ComboNum = value;
            if (m_MaxComboNum < m_ComboNum)
            {
                m_MaxComboNum = m_ComboNum;
            }
        }
    }

    public int Score;
    /// <summary>
    /// Running total of points added through StarDataChange; Score is rebuilt from it there.
    /// </summary>
    private int baseScore;
    public int ScoreCount;

    public uint coin, chest;
    /// <summary>
    /// 是否停止怪物AI
    /// </summary>
    public bool bCloseMonsterAI;

    /// <summary>
    /// 全员死亡
    /// </summary>
    public bool bIsCharacterAllDead;

    public int HitEnermy;
    public float LiveTime;

    public float LiveTimeMark;
    /// <summary>
    /// 使用神力气泡的个数
    /// </summary>
    public int UseShieldCount;

    /// <summary>
    /// Boss关卡 Boss击杀数量
    /// </summary>
    public int BossKillCount;

    /// <summary>
    /// 被攻击次数
    /// </summary>
    public int GetHitCount;

    public List<EnermyReward> EnermyLst = new List<EnermyReward>();

    public List<ItemReward> ItemLst = new List<ItemReward>();

    /// <summary>
    /// Boss战时间
    /// </summary>
    public float BossFightTime;

    /// <summary>
    /// 复活次数
    /// </summary>
    public int ReliveCount;

    /// <summary>
    /// Static, so roles registered in one session stay until ClearRole or RemoveRole; GetRole and
    /// the role-wide loops all read this list.
    /// </summary>
    private static List<Role> m_Roles = new List<Role>();

    /// <summary>
    /// 怪物数组
    /// </summary>
    public List<Monster> monsters = new List<Monster>();


    /// <summary>
    /// Read when the instance is created, so static data must be loaded first; keys 2 and 3 feed
    /// the score formula, and a missing key makes the dictionary indexer throw.
    /// </summary>
    private Dictionary<int, StaticRewardRatioData> rewardRatio =
        CoreStaticDataManager.instance.m_dicStaticRewardRatioData;

    #endregion

    public UIItemManager mainGameUI;

    public Vector3 sightDirection;

    protected bool m_bPressed;

    public MainGameBase(int _levelID)
    {
        m_levelID = _levelID;
        comboNum = 0;
        coin = 0;
        chest = 0;

        isBoss = false;
        // The role mover is placed at the world origin for the new session.
        RoleMoveCtrl.instance.thisT.position = Vector3.zero;
        Debug.Log("Game data finsih...");
    }

    #region 角色与统计

    /// <summary>
    /// Returns the live static list, so changes made by a caller affect every user of it.
    /// </summary>
    public List<Role> GameRoles()
    {
        return m_Roles;
    }

    /// <summary>
    /// 获取场上对应位置的角色
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public Role GetRole(int index)
    {
        // An index at or past the count logs a warning and gives null; a negative index makes the
        // list indexer throw.
        if (m_Roles.Count > index)
        {
            return m_Roles[index];
        }
        else
        {
            Debug.LogWarning("cont find role....");
            return null;
        }
    }

    /// <summary>
    /// Linear search by id: a known id counts up by one, and an unknown one gets a new entry
    /// starting at 1.
    /// </summary>
    public void AddEnermyKill(int _id)
    {
        for (int i = 0; i < EnermyLst.Count; i++)
        {
            if (EnermyLst[i].enermyId == _id)
            {
                EnermyLst[i].number++;
                return;
            }
        }
        EnermyReward _enermyReward = new EnermyReward();
        _enermyReward.enermyId = _id;
        _enermyReward.number = 1;
        EnermyLst.Add(_enermyReward);
    }

    public int ReturnEnermyKillCount(int _id)
    {
        // Id 0 means the total over all entries: with entries 5:2 and 7:3, id 0 returns 5, id 7
        // returns 3 and any unknown id returns 0.
        if (_id == 0)
        {
            int _number = 0;
            for (int i = 0; i < EnermyLst.Count; i++)
            {
                _number += EnermyLst[i].number;
            }
            return _number;
        }
        for (int i = 0; i < EnermyLst.Count; i++)
        {
            if (EnermyLst[i].enermyId == _id)
            {
                return EnermyLst[i].number;
            }
        }
        return 0;
    }

    /// <summary>
    /// Same counting scheme as AddEnermyKill, for items.
    /// </summary>
    public void AddItemGet(int _id)
    {
        for (int i = 0; i < ItemLst.Count; i++)
        {
            if (ItemLst[i].itemId == _id)
            {
                ItemLst[i].number++;
                return;
            }
        }
        ItemReward _itemReward = new ItemReward();
        _itemReward.itemId = _id;
        _itemReward.number = 1;
        ItemLst.Add(_itemReward);
    }

    /// <summary>
    /// Same lookup as ReturnEnermyKillCount: 0 gives the total, unknown ids give 0.
    /// </summary>
    public int ReturnItemCount(int _id)
    {
        if (_id == 0)
        {
            int _number = 0;
            for (int i = 0; i < ItemLst.Count; i++)
            {
                _number += ItemLst[i].number;
            }
            return _number;
        }
        for (int i = 0; i < ItemLst.Count; i++)
        {
            if (ItemLst[i].itemId == _id)
            {
                return ItemLst[i].number;
            }
        }
        return 0;
    }

    public void StarDataChange(eStarCondition _type, int _num)
    {
        switch (_type)
        {
            case eStarCondition.KillBossCount:
                BossKillCount += _num;
                break;
            case eStarCondition.ReliveCount:
                ReliveCount += _num;
                break;
            // For kills and pickups _num is an id, and each call counts one.
            case eStarCondition.KillNpc:
                AddEnermyKill(_num);
                break;
            case eStarCondition.GetItem:
                AddItemGet(_num);
                break;
            case eStarCondition.Score:
                baseScore += _num;
                // Integer arithmetic with the cast on LiveTime only: LiveTime 12.7, ratio 2 = 500,
                // HitEnermy 4, ratio 3 = 10 and baseScore 300 give 12 * 1000 * 500 / 10000 = 600,
                // plus 40, plus 300, so 940.
                Score = (int)LiveTime * 1000 * rewardRatio[2].num / 10000 + HitEnermy * rewardRatio[3].num + baseScore;
                break;
            case eStarCondition.ComboCount:
                comboNum += _num;
                break;
        }
        // Battle type 2 refreshes the boss count and coin display, and every other type refreshes
        // the star conditions; both happen only while MainGameUI exists and is in view.
        if (CoreDataManager.Instance.BattleData.type == 2 &&
            UIManager.isContian<MainGameUI>() && 
            UIManager.GetUI<MainGameUI>().IsInThisView)
        {
            UIManager.GetUI<MainGameUI>().UpdateBossCount(BossKillCount);
            UIManager.GetUI<MainGameUI>().UpdateCoin((int)coin);
        }
        if (CoreDataManager.Instance.BattleData.type != 2 &&
            UIManager.isContian<MainGameUI>() && 
            UIManager.GetUI<MainGameUI>().IsInThisView)
        {
            UIManager.GetUI<MainGameUI>().UpdateStarCondition();
        }
    }

    public void StarDataChange(eStarCondition _type, float _num)
    {
        // Only BossKillTime is handled here, and it overwrites rather than adds; other conditions
        // change nothing but still refresh the UI.
        switch (_type)
        {
            case eStarCondition.BossKillTime:
                BossFightTime = _num;
                break;
        }
        if (CoreDataManager.Instance.BattleData.type != 2 &&
            UIManager.isContian<MainGameUI>() && 
            UIManager.GetUI<MainGameUI>().IsInThisView)
        {
            UIManager.GetUI<MainGameUI>().UpdateStarCondition();
        }
    }

    private bool m_CanForwardMove;
    /// <summary>
    /// 游戏人物角色自动向前移动
    /// </summary>
    public bool CanForwardMove
    {
        get { return m_CanForwardMove; }
        // Setting true switches every role to Run; setting false only stores the flag and leaves
        // each role's type as it was.
        set
        {
            m_CanForwardMove = value;
            m_Roles.ForEach((obj) =>
            {
                if (m_CanForwardMove == true)
                {
                    obj.type = CharacterType.Run;
                }
            });
        }
    }

    #endregion

    /// <summary>
    /// 角色初始化
    /// </summary>
    public virtual void Init()
    {
        // Builds role data from the selected role, instantiates its model prefab at the first
        // player point under the role mover, and registers it as index 0; the role is appended, so
        // calling this again without ClearRole adds another.
        Role player = new Role(CoreDataManager.SelectedRoleData);
        RoleCtrl _roleCtrl = ResourcesManager.GetResoure<RoleCtrl>(ResourcesType.Role, ((RoleInfo)player.characterInfo).roleStaticData.modId);
        RoleCtrl _role = Object.Instantiate<RoleCtrl>(_roleCtrl);
        _role.Init(player);
        _role.transform.position = RoleMoveCtrl.instance.playerPoint[0].position;
        _role.transform.parent = RoleMoveCtrl.instance.thisT;
        player.roleIndex = 0;
        AddRole(player);
    }

    /// <summary>
    /// 游戏开始
    /// </summary>
    public virtual void StartGame()
    {

    }

    /// <summary>
    /// 结束游戏
    /// </summary>
    public virtual void OverGame(int _isPass)
    {
        // Order: stop running and music, reset the role position, play the game-over camera clip,
        // set GameOver, recompute Score by adding 0 and stop the map. Then, after 0.5 s of scaled
        // time, the settlement is sent with the level id and _isPass.
        CanForwardMove = false;
        SoundManager.instance.StopBGMusic();
        RoleMoveCtrl.instance.ResetPos();
        GameManager.instance.mainCamera.ClseupAnimPlay("Camera_GameOver", null);
        GameOver = true;
        GameManager.gameBase.StarDataChange(eStarCondition.Score, 0);
        Map.instance.GameBegin = false;
        GameManager.instance.StartCoroutine(
            TimerControl.Timer(new TimerControl(false, 0.5f, 0), null, null, () =>
            {
                GameMessageHandler.SendGameSettle(LevelID, _isPass);
            }));
    }

    /// <summary>
    /// 游戏复活阶段
    /// </summary>
    public virtual void Relive()
    {
        // Marks the session over, then after 3 s of scaled time opens the relive view; role 0
        // starts its resurgence timer when the view calls back.
        GameOver = true;
        GameManager.instance.StartCoroutine(
            TimerControl.Timer(new TimerControl(false, 3f, 0), null, null, () =>
            {
                UIManager.GetUI<MainGameUI>().ReliveView(() =>
                {
                    GetRole(0).ResurgenceTimer();
                });
            }));
    }

    void InitRole()
    {
    }

    /// <summary>
    /// 清除角色数据
    /// </summary>
    public static void ClearRole()
    {
        if (m_Roles.Count > 0)
        {
            m_Roles.Clear();
        }
    }

    public static void AddRole(Role _player)
    {
        // Duplicates are not checked.
        m_Roles.Add(_player);
    }

    public static void RemoveRole(Role _role)
    {
        m_Roles.Remove(_role);
    }

    /// <summary>
    /// 启动主角自动普通攻击
    /// </summary>
    public void StartAutoAttack(bool canAttack)
    {
        m_Roles.ForEach((m_player) =>
        {
            // && binds before ||, so a role in Hit is always skipped and a role in Attack only
            // when canAttack is true; every other role gets canAttack set to true, and nothing
            // here sets it to false.
            if (canAttack == true && m_player.type == CharacterType.Attack || m_player.type == CharacterType.Hit) return;
            m_player.canAttack = true;
        });
    }

    /// <summary>
    /// 更换站位
    /// </summary>
    /// <param name="_role"></param>
    public void ChangeRoleIndex(Role _role)
    {
        // Moves the chosen role to the back slot: with [A, B, C], index 0 gives [B, C, A] and
        // index 1 gives [A, C, B], while index 2 changes nothing. At least three roles are needed,
        // and only list order changes, not roleIndex.
        Role _first = m_Roles[_role.roleIndex];
        Debug.Log(_role.roleIndex);
        if (_role.roleIndex == 0)
        {
            m_Roles[0] = m_Roles[1];
            m_Roles[1] = m_Roles[2];
            m_Roles[2] = _first;
        }
        else if (_role.roleIndex == 1)
        {
            m_Roles[1] = m_Roles[2];
            m_Roles[2] = _first;
        }
    }

    /// <summary>
    /// 启动角色的被动技能与连携技能
    /// </summary>
    public void StartPassivSkill()
    {
        Debug.Log("启动的被动技能或者连携技能......");
        foreach (Role _role in GameRoles())
        {
            SkillManager.instance.CheckPassiveSkill(_role);
            // After SkillManager checks the role, any passive skill with a GameStart, Coin or
            // Score trigger is marked unusable.
            foreach (SkillInfo _b in _role.characterInfo.passiveSkills)
            {
                for (int i = 0; i < _b.skillTiggerTypes.Length; i++)
                {
                    if (_b.skillTiggerTypes[i] == SkillTiggerType.GameStart ||
                        _b.skillTiggerTypes[i] == SkillTiggerType.Coin ||
                        _b.skillTiggerTypes[i] == SkillTiggerType.Score )
                    {
                        _b.passiveSkillCanUse = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 横向移动
    /// </summary>
    /// <param name="targetPoint"></param>
    public virtual void RoleHorizontalMove(Transform[] targetPoint)
    {
        // The base version moves role 0 toward the first target point only.
        GameManager.gameBase.GetRole(0).HorizontalMove(targetPoint[0]);
    }

    public bool bCanHorizontalMove;
}
