/*
 * Loads the game's configuration tables from text assets under Unity's Resources folder. This
 * happens once, the first time the singleton instance is read, and the results are kept in
 * dictionaries and derived lists for lookup by id. The constructor runs each loader in sequence.
 * Most loaders hand raw bytes to EVNELOR.FieldParser, while row-based tables go through
 * EVNELOR.DataTable and build one record per row. Several loaders also split records into typed
 * lists or grouped dictionaries, and two of them read tables that earlier constructor steps
 * filled, so the call order matters. Lookup methods pair a ContainsKey check with a getter that
 * logs and returns null on a miss.
 */
using UnityEngine;
using System.Collections.Generic;

using System;

//静态数据管理器
public class CoreStaticDataManager
{
    /// <summary>
    /// Static flag set to true as soon as the constructor starts, before any table has loaded. It
    /// therefore reads true while loading is still in progress, and it stays true even if loading
    /// later throws and no instance is kept.
    /// </summary>
    public static bool m_bInited = false;
    #region 属性

    #region 活动

	/// <summary>
	/// Ordered list of the ECSpend activity entries with ids 101 through 105.
	/// InitStaticActivityECSpendData fills it as a side effect, and it is a plain public field
	/// rather than readonly.
	/// </summary>
	public List<StaticActiviyECSpendData> DicStaticActivityECSpendData;

    /// <summary>
    /// Full ECSpend table keyed as parsed; the list above holds only the five fixed ids taken from
    /// it.
    /// </summary>
    public readonly Dictionary<int, StaticActiviyECSpendData> m_dicStaticActivityECSpendData;

    /// <summary>
    /// Ordered list of the RMB spend activity entries with ids 201 through 206, filled as a side
    /// effect of InitStaticActivityRMBSSpendData.
    /// </summary>
    public List<StaticActiviyRMBSSpendData> DicStaticActivityRMBSpendData;

    public readonly Dictionary<int, StaticActiviyRMBSSpendData> m_dicStaticActivityRMBSpendData;

    /// <summary>
    /// Power activity table; the DicStaticActivityPowerData property reads only the fixed id 301
    /// from it.
    /// </summary>
    public readonly Dictionary<int, StaticActiviyPowerData> m_dicStaticActivityPowerData;
    #endregion

    // 声音
    public readonly Dictionary<int, StaticAudioData> m_dicStaticAudioData;

    // 战斗奖励
    public readonly Dictionary<int, StaticBattleRewardData> m_dicStaticBattleRewardData;
    
    //战斗场景奖励
    public readonly Dictionary<int, List<StaticBattleRewardData>> m_dicStaticBattleRewardGroupData;

    // 战斗路线
    public readonly Dictionary<int, StaticBattleRoadMap> m_dicStaticBattleSceneRoad;

    // 战斗怪物
    public readonly Dictionary<int, StaticBattleRoadMonster> m_dicStaticBattleSceneMonster;

    // 战斗场景
    public readonly Dictionary<int, StaticBattleSceneData> m_dicStaticBattleSceneData;
    /// <summary>
    /// Scenes whose type is 1, split out of the scene table by InitStaticBattleSceneData. Despite
    /// the dic prefix, these three fields are lists.
    /// </summary>
    public readonly List<StaticBattleSceneData> m_dicStaticNormalBattleData;
    /// <summary>
    /// Scenes whose type is 2.
    /// </summary>
    public readonly List<StaticBattleSceneData> m_dicStaticEndlessBattleData;
    /// <summary>
    /// Scenes whose type is 4. Scenes of any other type appear only in m_dicStaticBattleSceneData.
    /// </summary>
    public readonly List<StaticBattleSceneData> m_dicStaticGuidanceBattleData;

    // 常数数据
    public readonly Dictionary<int, StaticConstantData> m_dicStaticConstantData;

    //聊天
    public readonly Dictionary<int, StaticConversitionData> m_dicStaticChatData;

    // 描述
    public readonly Dictionary<int, StaticDescriptionData> m_dicStaticDescriptionData;

    // 掉落类
    public readonly Dictionary<int, StaticDropGroupData> m_dicStaticDropData;

    // 服务器消息
    public readonly Dictionary<UInt16, StaticErrorData> m_dicStaticErrorData;

    // 动态路线组件
    public readonly Dictionary<int, StaticGenerateOnePart> m_dicStaticGenerateOnePart;
    /// <summary>
    /// These road part lists are created by field initializers, which run before the constructor
    /// body, so InitStaticGenerateOnePart can append to them directly. Each list holds the parts
    /// whose Type matches its enum value.
    /// </summary>
    public List<StaticGenerateOnePart> m_dicStaticRoadData_Monster_Endless = new List<StaticGenerateOnePart>();//无尽关卡类型-怪物
    public List<StaticGenerateOnePart> m_dicStaticRoadData_Monster_Battle = new List<StaticGenerateOnePart>();//战斗关卡类型-怪物
    public List<StaticGenerateOnePart> m_dicStaticRoadData_Item = new List<StaticGenerateOnePart>();//物品
    public List<StaticGenerateOnePart> m_dicStaticRoadData_Boss = new List<StaticGenerateOnePart>();//Boss
    public List<StaticGenerateOnePart> m_disStaticRoadData_Reward = new List<StaticGenerateOnePart>();//奖励
    public List<StaticGenerateOnePart> m_disStaticRoadData_TransferGate = new List<StaticGenerateOnePart>();//Transfer传送门

    /// <summary>
    /// Placeholder part built with the parameterless constructor. InitStaticGenerateOnePart
    /// replaces it with the last Empty-typed row it reads, or leaves it as it is if the table has
    /// no such row.
    /// </summary>
    public StaticGenerateOnePart m_StaticRoadData_Empty = new StaticGenerateOnePart();

    public List<StaticGenerateOnePart> m_disStaticRoadData_NBMonster = new List<StaticGenerateOnePart>();//NBboss

    // 物品
    public readonly Dictionary<int, StaticItemData> m_dicStaticItemData;

    // 商城
    public readonly Dictionary<int, StaticMallData> m_dicStaticMallData;
    //升级材料
    public readonly Dictionary<int, StaticNeedMaterials> m_dicStaticNeedMatieralData;

    // NPC
    public readonly Dictionary<int, StaticNpcData> m_dicStaticNpcData;

    // 道具
    public readonly Dictionary<int, StaticPropData> m_dicStaticPropData;

    // QTE数据
    public readonly Dictionary<int, StaticQTEData> m_dicStaticQTEData;

    // QTE道具数据
    public readonly Dictionary<int, StaticQTEPropData> m_dicStaticQTEPropData;

    // 资源
    public readonly Dictionary<uint, StaticResourceData> m_dicStaticResourceData;

    // 道具概率
    public readonly Dictionary<int, StaticRewardRatioData> m_dicStaticRewardRatioData;

    // 路线段
    public readonly Dictionary<int, StaticRoadData> m_dicStaticRoadData;

    // 角色
    public readonly Dictionary<int, StaticRoleData> m_dicStaticRole;

    /// <summary>
    /// Parsed from the RoleStore table; this class offers no getter for it, so callers read the
    /// field directly.
    /// </summary>
    public readonly Dictionary<int, StaticRoleStoreData> m_dicStaticRoleStoreData;

    // 签到
    public readonly Dictionary<UInt16, StaticSignAddCost> m_dicStaticSignAddCost;

    // 签到
    public readonly Dictionary<int, List<StaticSignInData>> m_dicStaticSignInData;

    // 技能数据
   public readonly Dictionary<int, StaticSkillData> m_dicStaticSkillData;

    //StaticStarReward
    public readonly Dictionary<int, StaticStarRewardData> m_dicStaticStarRewardData;
    /// <summary>
    /// Star reward entries whose starNumber is not 0.
    /// </summary>
    public readonly List<StaticStarRewardData> m_lstStaticStarRewardData;//战斗星级
    /// <summary>
    /// Star reward entries whose starNumber is 0.
    /// </summary>
    public readonly List<StaticStarRewardData> m_lstStaticNoviceRewardData;//推荐
    #region 任务
    /// <summary>
    /// Every task row regardless of type. GetTaskDataById looks up here, so it finds tasks of all
    /// types.
    /// </summary>
    public readonly Dictionary<int, StaticTaskData> m_dicAllStaticTaskData;
    /// <summary>
    /// Tasks with taskType 1, keyed by taskId and split out of m_dicAllStaticTaskData by
    /// InitStaticTaskData.
    /// </summary>
    public readonly Dictionary<int, StaticTaskData> m_dicStaticTaskData;
    /// <summary>
    /// Tasks with taskType 2, keyed by taskId.
    /// </summary>
    public readonly Dictionary<int, StaticTaskData> m_dicStaticAchievementData;
    /// <summary>
    /// Tasks with taskType 3, keyed by taskId.
    /// </summary>
    public readonly Dictionary<int, StaticTaskData> m_dicStaticRecruitCondition;
    #endregion

    // VIP
    public readonly Dictionary<int, StaticVipData> m_dicStaticVIPData;

    #endregion

    /// <summary>
    /// Builds every table in one pass; readonly fields can be assigned through out parameters here
    /// because this is the constructor. A missing asset, a missing fixed key or a duplicate row id
    /// throws out of this constructor, and then the instance getter stores nothing.
    /// </summary>
    public CoreStaticDataManager()
    {
        m_bInited = true;
        
         // Star rewards load first and fill both star reward lists through out parameters.
         m_dicStaticStarRewardData = InitStaticStarReward(out m_lstStaticStarRewardData,out m_lstStaticNoviceRewardData);

        m_dicStaticBattleRewardData = InitStaticBattleReward();
        // Also fills the normal, endless and guidance scene lists through out parameters in the
        // same call.
        m_dicStaticBattleSceneData = InitStaticBattleSceneData(out m_dicStaticNormalBattleData,out m_dicStaticEndlessBattleData,out m_dicStaticGuidanceBattleData);
        
        //战斗场景奖励
        m_dicStaticBattleRewardGroupData = returnGroupBattleReward();

        // Both activity spend loaders index fixed ids and throw KeyNotFoundException if their
        // table lacks any of them.
        m_dicStaticActivityECSpendData = InitStaticActivityECSpendData();
        m_dicStaticActivityRMBSpendData = InitStaticActivityRMBSSpendData();
        m_dicStaticActivityPowerData = InitStaticActivityPowerData();

        m_dicStaticConstantData = InitStaticConstantData();

        m_dicStaticRewardRatioData = InitStaticRewardRatioData();
        m_dicStaticRoleStoreData = InitStaticRoleStoreData();
        m_dicStaticVIPData = InitStaticVIPData();
        m_dicStaticSkillData = InitStaticSkillData();
        m_dicStaticSignInData = InitStaticSignInData();
        m_dicStaticSignAddCost = InitStaticSignAddCost();
        m_dicStaticAudioData = InitStaticAudioData();
        m_dicStaticBattleSceneMonster = InitStaticBattleSceneMonster();
        m_dicStaticBattleSceneRoad = InitStaticBattleSceneRoad();
        m_dicStaticNpcData = InitStaticNpcData();
        m_dicStaticRole = InitRoleStaticData();
        m_dicStaticNeedMatieralData = InitStaticNeedMatieralData();
        m_dicStaticResourceData = InitStaticResourceData();
        m_dicStaticItemData = InitStaticItemData();
        m_dicStaticPropData = InitStaticPropData();
        m_dicStaticDropData = InitStaticDropData();
        m_dicStaticRoadData = InitStaticRoadData();
        m_dicStaticErrorData = InitStaticErrorData();
        m_dicStaticDescriptionData = InitStaticDescriptionData();
        m_dicStaticMallData = InitStaticMallData();
        // The full task table is parsed inline here rather than through a loader. It has to be
        // assigned before InitStaticTaskData, which splits it.
        m_dicAllStaticTaskData = EVNELOR.FieldParser.Parse<int, StaticTaskData>(GetStaticTXTData("TaskInfo"));
        m_dicStaticQTEData = InitStaticQTEData();
        m_dicStaticQTEPropData = InitStaticQTEPropData();
        // Splits m_dicAllStaticTaskData by taskType into the three task dictionaries.
        InitStaticTaskData(out m_dicStaticTaskData, out m_dicStaticAchievementData, out m_dicStaticRecruitCondition);
        // Also fills the typed road part lists and the Empty placeholder declared above.
        m_dicStaticGenerateOnePart = InitStaticGenerateOnePart();
        m_dicStaticChatData = InitStaticChatData();
    }

    #region 实例
    /// <summary>
    /// 实例
    /// </summary>
    private static CoreStaticDataManager m_instance = null;
    /// <summary>
    /// Lazily constructs the single instance on first read, so whichever caller reads it first pays
    /// for loading every table.
    /// </summary>
    public static CoreStaticDataManager instance
    {
        get
        {
            // If construction throws, m_instance stays null and the next read attempts the whole
            // load again.
            if(m_instance == null)
            { 
               m_instance = new CoreStaticDataManager();
            }
            return m_instance;
        }
    }
    #endregion
    #region 公用方法
    /// <summary>
    /// 获得静态数据表
    /// </summary>
    private T[] StaticMultiRowTableInit<T>(string tableName)
    {
        // Reads the whole text of Form/<tableName> from Resources. Resources.Load returns null for
        // a missing asset, so a wrong table name fails here with a NullReferenceException.
        string text = Resources.Load<TextAsset>("Form/" + tableName).text;

        // Logs the table name and text length at warning level on every load.
        Debug.LogWarning("tableName:"+tableName+"|||" + text.Length);

        EVNELOR.DataTable tdt = new EVNELOR.DataTable(text);

        // Builds an array sized to the row count through Activator, equivalent to new
        // T[tdt.Count]; a table with zero rows yields an empty array.
        T[] tempData = (T[])System.Activator.CreateInstance(typeof(T[]), new object[] { tdt.Count });
        for (int i = 0; i < tempData.Length; i++)
        {
            try
            {
                // Each element is built by reflection through a T constructor that takes one
                // argument, the row object tdt[i]. If T has no such constructor, the call throws
                // and lands in the catch below.
                tempData[i] = (T)System.Activator.CreateInstance(typeof(T), new object[] { tdt[i] });
            }
            catch (Exception e)
            {
                // On a failing row, Debug.Break pauses the editor and the warning names the row
                // index and table. The slot keeps its default value (null for class types) and the
                // loop moves on to the next row.
                Debug.Break();
                Debug.LogWarning("e   " + e.Message + "  i " + i + "  tableName   " + tableName);
            }
        }

        return tempData;
    }

    /// <summary>
    /// 获得静态数据表
    /// </summary>
    private EVNELOR.DataTable GetStaticMultiRowTable(string tableName)
    {
        // Same asset lookup as StaticMultiRowTableInit, but returns the parsed DataTable so each
        // loader can build its own record type from each row.
        string text = Resources.Load<TextAsset>("Form/" + tableName).text;
         
        return new EVNELOR.DataTable(text);
    }
    /// <summary>
    /// 获得TXT转换格式静态数据表
    /// </summary>
    private byte[] GetStaticTXTData(string tableName)
    {
       // Returns the raw bytes of the Form text asset for the FieldParser-based loaders; a missing
       // asset throws a NullReferenceException here too.
       byte[] newBuf = Resources.Load<TextAsset>("Form/" + tableName).bytes;
       return newBuf;
    }
    #endregion


    #region 初始化数据
    /// <summary>
    /// 初始化活动的命名
    /// </summary>
    /// <returns></returns>

    private Dictionary<int, StaticActiviyECSpendData> InitStaticActivityECSpendData()
    {
        Dictionary<int, StaticActiviyECSpendData> dic = new Dictionary<int, StaticActiviyECSpendData>();

        // The parsed dictionary replaces the empty one created on the line above.
        dic = EVNELOR.FieldParser.Parse<int, StaticActiviyECSpendData>(GetStaticTXTData("ActivityECSpend"));

        
        List<StaticActiviyECSpendData> ListHolde = new List<StaticActiviyECSpendData>();
        // Copies ids 101 to 105 in ascending order, five entries in all. If any of these ids is
        // absent, the indexer throws KeyNotFoundException and construction fails.
        for(int i=101;i<=105;i++){
            ListHolde.Add(dic[i]);
        }
        // The list is published through a public field as a side effect, separately from the
        // returned dictionary.
        DicStaticActivityECSpendData = ListHolde;

        return dic;
    }
    public StaticActiviyPowerData DicStaticActivityPowerData
    {
        // Returns the record with the fixed id 301 on every read. If the table has no 301, this
        // throws KeyNotFoundException instead of returning null.
        get { return m_dicStaticActivityPowerData[301]; }
    }
    /// <summary>
    /// 初始化活动体力信息
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, StaticActiviyPowerData> InitStaticActivityPowerData()
    {
        Dictionary<int, StaticActiviyPowerData> dic = new Dictionary<int, StaticActiviyPowerData>();

        dic = EVNELOR.FieldParser.Parse<int, StaticActiviyPowerData>(GetStaticTXTData("ActivityPower"));

        return dic;
    }

    /// <summary>
    /// 初始化充值活动
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, StaticActiviyRMBSSpendData> InitStaticActivityRMBSSpendData()
    {
        Dictionary<int, StaticActiviyRMBSSpendData> dic = new Dictionary<int, StaticActiviyRMBSSpendData>();

        dic = EVNELOR.FieldParser.Parse<int, StaticActiviyRMBSSpendData>(GetStaticTXTData("ActivityRMBSpend"));

        List<StaticActiviyRMBSSpendData> ListHolde = new List<StaticActiviyRMBSSpendData>();
        // Same pattern as the ECSpend loader, with six fixed ids, 201 to 206, copied in order into
        // the public list.
        for (int i = 201; i <= 206; i++)
        {
            ListHolde.Add(dic[i]);
        }
        DicStaticActivityRMBSpendData = ListHolde;
        return dic;
    }



    /// <summary>
    /// 初始化声音
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, StaticAudioData> InitStaticAudioData()
    {
        byte[] bit = GetStaticTXTData("AudioResource");
        Dictionary<int, StaticAudioData> dic = EVNELOR.FieldParser.Parse<int, StaticAudioData>(bit);

        return dic;
    }
    /// <summary>
    /// 检查声音数据
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public bool CheckAudio(int id)
    {
        // Public check used by GetAudioByID; callers can test first to avoid the log line that a
        // miss produces.
        return m_dicStaticAudioData.ContainsKey(id);
    }
    /// <summary>
    /// 获得声音数据
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public StaticAudioData GetAudioByID(int id)
    {
        // A miss logs the id and returns null, so callers must null-check the result.
        if (CheckAudio(id))
        {
            return m_dicStaticAudioData[id];
        }
        UnityEngine.Debug.Log(string.Format("Cant find is Audio : {0}", id));
        return null;
    }
    public AudioClip GetResourcesAudioById(int id)
    {
        // UnityAssert receives the presence test and a message. Whatever it does with them, the
        // indexer below still throws KeyNotFoundException for an unknown id.
        UnityAssert.Assert(m_dicStaticAudioData.ContainsKey(id), string.Format("找不到这个资源'{0}'，策划干毛线呢！",id));

        // Loads Audio/<audioName> from Resources on every call, with no caching here;
        // Resources.Load returns null if no clip has that name.
        return Resources.Load<AudioClip>("Audio/" + m_dicStaticAudioData[id].audioName);
    }

    /// <summary>
    /// 初始化战斗奖励
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, StaticBattleRewardData> InitStaticBattleReward()
    {
        Dictionary<int, StaticBattleRewardData> dic = new Dictionary<int, StaticBattleRewardData>();
        // Parsed from BattleReward; returnGroupBattleReward later regroups these same objects by
        // groupId.
        dic = EVNELOR.FieldParser.Parse<int, StaticBattleRewardData>(GetStaticTXTData("BattleReward"));
        return dic;
    }

    /// <summary>
    /// 初始化战斗结算 同场景id的奖励进行 分组
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, List<StaticBattleRewardData>> returnGroupBattleReward()
    {
        Dictionary<int, List<StaticBattleRewardData>> battleList = new Dictionary<int, List<StaticBattleRewardData>>();
        // Groups battle rewards by groupId so that one group's rewards come back as one list.
        // Example: rewards 10 and 11 with groupId 5 and reward 12 with groupId 6 give {5: [10,
        // 11], 6: [12]}, each list in the order the source dictionary enumerates.
        foreach(KeyValuePair<int, StaticBattleRewardData> singleData in m_dicStaticBattleRewardData){

            int potion = singleData.Value.groupId;

            // Appends to an existing group or starts a new one-element list, so a group key exists
            // only if at least one reward names it.
            if(battleList.ContainsKey(potion)){
                battleList[potion].Add(singleData.Value);
            }else{
                List<StaticBattleRewardData> adList = new List<StaticBattleRewardData>();
                adList.Add(singleData.Value);
                battleList.Add(singleData.Value.groupId,adList);
            }

        }
        return battleList;
    }
    /// <summary>
    /// 检查战斗奖励信息
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    private bool CheckBattleReward(int _id)
    {
        return m_dicStaticBattleRewardData.ContainsKey(_id);
    }
    /// <summary>
    /// 获得战斗奖励信息
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public StaticBattleRewardData GetBattleRewardById(int _id)
    {
        if (CheckBattleReward(_id))
        {
            return m_dicStaticBattleRewardData[_id];
        }
        UnityEngine.Debug.Log(string.Format("Cant find is battle reward : {0}", _id));
        return null;
    }


    /// <summary>
    /// 初始化战斗路线
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, StaticBattleRoadMap> InitStaticBattleSceneRoad()
    {
        // Row-based load: one StaticBattleRoadMap per row, keyed by its Id.
        EVNELOR.DataTable stdt = GetStaticMultiRowTable("BattleRoadMap");

        Dictionary<int, StaticBattleRoadMap> dic = new Dictionary<int, StaticBattleRoadMap>();
        for (int i = 0; i < stdt.Count; i++)
        {
            StaticBattleRoadMap data = new StaticBattleRoadMap(stdt[i]);
            // Dictionary.Add throws ArgumentException on a repeated Id, which aborts the whole
            // constructor.
            dic.Add(data.Id, data);
        }

        return dic;
    }
    /// <summary>
    /// 检查战斗路线
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private bool CheckRoad(int id)
    {
        return m_dicStaticBattleSceneRoad.ContainsKey(id);
    }
    /// <summary>
    /// 获得战斗路线
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public StaticBattleRoadMap GetBattleRoadByID(int id)
    {
        if (CheckRoad(id))
        {
            return m_dicStaticBattleSceneRoad[id];
        }
        UnityEngine.Debug.Log(string.Format("Cant find is battle road : {0}", id));
        return null;
    }

    /// <summary>
    /// 初始化战斗怪物
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, StaticBattleRoadMonster> InitStaticBattleSceneMonster()
    {
        // Same row-based pattern for monsters, keyed by Id; a repeated Id throws
        // ArgumentException.
        EVNELOR.DataTable stdt = GetStaticMultiRowTable("BattleRoadMonster");

        Dictionary<int, StaticBattleRoadMonster> dic = new Dictionary<int, StaticBattleRoadMonster>();
        
        for (int i = 0; i < stdt.Count; i++)
        {
            StaticBattleRoadMonster data = new StaticBattleRoadMonster(stdt[i]);
            dic.Add(data.Id, data);
        }

        return dic;
    }
    /// <summary>
    /// 检查战斗怪物
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private bool CheckBattleMonster(int id)
    {
        return m_dicStaticBattleSceneMonster.ContainsKey(id);
    }
    /// <summary>
    /// 获得战斗怪物
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public StaticBattleRoadMonster GetBattleMonsterByID(int id)
    {
        if (CheckBattleMonster(id))
        {
            return m_dicStaticBattleSceneMonster[id];
        }
        UnityEngine.Debug.Log(string.Format("Cant find is battle monster : {0}", id));
        return null;
    }

    /// <summary>
    /// 初始化战斗场景
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, StaticBattleSceneData> InitStaticBattleSceneData(out List<StaticBattleSceneData> _normal,out List<StaticBattleSceneData> _endless, out List<StaticBattleSceneData> _guidance)
    {
        _normal = new List<StaticBattleSceneData>();
        _endless = new List<StaticBattleSceneData>();
        _guidance = new List<StaticBattleSceneData>();

        Dictionary<int, StaticBattleSceneData> dic = new Dictionary<int, StaticBattleSceneData>();
        // The parsed dictionary replaces the empty one created above; the three lists were created
        // first, so they exist even when the table is empty.
        dic = EVNELOR.FieldParser.Parse<int, StaticBattleSceneData>(GetStaticTXTData("BattleScene"));

        // Every scene stays in the dictionary. Types 1, 2 and 4 are also copied to their list, and
        // since a scene has a single type it lands in at most one list.
        foreach (var data in dic.Values)
        {
            if (data.type == 1)
            {
                _normal.Add(data);
            }

            if (data.type == 2)
            {
                _endless.Add(data);
            }

            if (data.type == 4)
            {
                _guidance.Add(data);
            }
        }        
        return dic;
    }
    /// <summary>
    /// 检查战斗场景
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private bool CheckBattle(int id)
    {
        return m_dicStaticBattleSceneData.ContainsKey(id);
    }
    /// <summary>
    /// 获得战斗场景
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public StaticBattleSceneData GetBattleByID(int id)
    {
        if (CheckBattle(id))
        {
            return m_dicStaticBattleSceneData[id];
        }
        UnityEngine.Debug.Log(string.Format("Cant find is battle : {0}", id));
        return null;
    }


    /// <summary>
    /// 初始化常数数据
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, StaticConstantData> InitStaticConstantData()
    {
        Dictionary<int, StaticConstantData> dic = new Dictionary<int, StaticConstantData>();
        // Constant values keyed as FieldParser returns them; no getter is defined here, so callers
        // index m_dicStaticConstantData directly.
        dic = EVNELOR.FieldParser.Parse<int, StaticConstantData>(GetStaticTXTData("ConstantData"));

        return dic;
    }

    private Dictionary<int, StaticConversitionData> InitStaticChatData()
    {
        // Conversation rows come from the table named story and are keyed by ID; a repeated ID
        // throws ArgumentException.
        EVNELOR.DataTable stdt = GetStaticMultiRowTable("story");
        Dictionary<int, StaticConversitionData> dic = new Dictionary<int, StaticConversitionData>();
        for (int i = 0; i < stdt.Count; i++)
        {
            StaticConversitionData data = new StaticConversitionData(stdt[i]);
            dic.Add(data.ID, data);
        }
        return dic;
    }
    /// <summary>
    /// 检查聊天数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private bool CheckChatData(int id)
    {
        return m_dicStaticChatData.ContainsKey(id);
    }
    /// <summary>
    /// 获得聊天数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public StaticConversitionData GetChatDataByID(int id)
    {
        if (CheckChatData(id))
        {
            return m_dicStaticChatData[id];
        }
        UnityEngine.Debug.Log(string.Format("Cant find is chat : {0}", id));
        return null;
    }


    /// <summary>
    /// 初始化描述数据
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, StaticDescriptionData> InitStaticDescriptionData()
    {
        byte[] bit = GetStaticTXTData("Description");
        // Description records parsed from the Description table; lookups go through
        // CheckDescription and GetDescriptionByID.
        Dictionary<int, StaticDescriptionData> dic = EVNELOR.FieldParser.Parse<int, StaticDescriptionData>(bit);

        return dic;
    } /// <summary>
    /// 检查描述
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public bool CheckDescription(int id)
    {
        return m_dicStaticDescriptionData.ContainsKey(id);
    }
    /// <summary>
    /// 获得描述
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public StaticDescriptionData GetDescriptionByID(int id)
    {
        if (CheckDescription(id))
        {
            return m_dicStaticDescriptionData[id];
        }
        UnityEngine.Debug.Log(string.Format("Cant find is description : {0}", id));
        return null;
    }



    /// <summary>
    /// 初始化掉落数据
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, StaticDropGroupData> InitStaticDropData()
    {
        // Public, unlike most loaders. Each call re-reads DropGroup and builds a fresh dictionary,
        // without touching m_dicStaticDropData.
        Dictionary<int, StaticDropGroupData> dic = new Dictionary<int, StaticDropGroupData>();

        EVNELOR.DataTable stdt = GetStaticMultiRowTable("DropGroup");

        for (int i = 0; i < stdt.Count; i++)
        {
            StaticDropGroupData data = new StaticDropGroupData(stdt[i]);
            // Keyed by the record's id; a repeated id throws ArgumentException.
            dic.Add(data.id, data);
        }

        return dic;
    }
    /// <summary>
    /// 检查掉落数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool CheckDrop(int id)
    {
        return m_dicStaticDropData.ContainsKey(id);
    }
    /// <summary>
    /// 获得掉落数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public StaticDropGroupData GetDropDataByID(int id)
    {
        if (CheckDrop(id))
        {
            return m_dicStaticDropData[id];
        }
        UnityEngine.Debug.Log(string.Format("Cant find is drop : {0}", id));
        return null;
    }


    /// <summary>
    /// 初始化服务器错误信息数据
    /// </summary>
    /// <returns></returns>
    private Dictionary<UInt16, StaticErrorData> InitStaticErrorData()
    {
        // Error texts are keyed by UInt16 codes, so lookups take UInt16 and other integer types
        // must be cast first.
        Dictionary<UInt16, StaticErrorData> dic = EVNELOR.FieldParser.Parse<UInt16, StaticErrorData>(GetStaticTXTData("ErrorInfo"));

        return dic;
    }
    /// <summary>
    /// 检查服务器错误信息数据
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public bool CheckErrorData(UInt16 id)
    {
        return m_dicStaticErrorData.ContainsKey(id);
    }
    /// <summary>
    /// 获得服务器错误信息文本
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public string GetErrorTextById(UInt16 id)
    {
        if (CheckErrorData(id))
        {
            return m_dicStaticErrorData[id].text;
        }
        UnityEngine.Debug.Log(string.Format("Cant find is error text : {0}", id));
        // An unknown error code returns a fixed fallback message instead of null, so callers can
        // display the result without a check.
        return "网络异常";
    }




    /// <summary>
    /// 初始化动态路线组件
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, StaticGenerateOnePart> InitStaticGenerateOnePart()
    {
        // Row-based load of road parts, which also sorts each part into the typed lists declared
        // with the fields.
        EVNELOR.DataTable stdt = GetStaticMultiRowTable("GenerateOnePart");

        Dictionary<int, StaticGenerateOnePart> dic = new Dictionary<int, StaticGenerateOnePart>();

        for (int i = 0; i < stdt.Count; i++)
        {
            StaticGenerateOnePart data = new StaticGenerateOnePart(stdt[i]);
            // Every part goes into the dictionary by ID before its Type is checked, so any part
            // can be found by id whatever its type.
            dic.Add(data.ID, data);

            // The checks are separate ifs on one Type value, so each part joins at most one list;
            // a type not tested here stays only in the dictionary.
            if (data.Type == eRoadType.EndlessMonster)
            {
                m_dicStaticRoadData_Monster_Endless.Add(data);
            }

            if (data.Type == eRoadType.Item)
            {
                m_dicStaticRoadData_Item.Add(data);
            }

            if (data.Type == eRoadType.Boss)
            {
                m_dicStaticRoadData_Boss.Add(data);
            }

            if (data.Type == eRoadType.Empty)
            {
                // Only one Empty part is kept; a later Empty row overwrites an earlier one.
                m_StaticRoadData_Empty = data;
            }

            if (data.Type == eRoadType.Reward)
            {
                m_disStaticRoadData_Reward.Add(data);
            }            
            
            if (data.Type == eRoadType.BattleMonster)
            {
                m_dicStaticRoadData_Monster_Battle.Add(data);
            }

            if (data.Type == eRoadType.TransferGate)
            {
                m_disStaticRoadData_TransferGate.Add(data);
            }

            if (data.Type == eRoadType.NBMonster) {
                m_disStaticRoadData_NBMonster.Add(data);
            }
        }
        return dic;
    }
    /// <summary>
    /// 检查动态路线组件
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private bool CheckGenerateOnePart(int id)
    {
        return m_dicStaticGenerateOnePart.ContainsKey(id);
    }
    /// <summary>
    /// 获得动态路线组件
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public StaticGenerateOnePart GetGenerateOnePartByID(int id)
    {
        if (CheckGenerateOnePart(id))
        {
            return m_dicStaticGenerateOnePart[id];
        }
        UnityEngine.Debug.Log(string.Format("Cant find is generate part : {0}", id));
        return null;
    }




    /// <summary>
    /// 初始化物品数据
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, StaticItemData> InitStaticItemData()
    {
        Dictionary<int, StaticItemData> dic = new Dictionary<int, StaticItemData>();
        // Item table parsed from ItemInfo; GetItemByID returns null on a miss rather than
        // throwing.
        dic = EVNELOR.FieldParser.Parse<int, StaticItemData>(GetStaticTXTData("ItemInfo"));

        return dic;
    }
    /// <summary>
    /// 检查物品数据
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public bool CheckItem(int id)
    {
        return m_dicStaticItemData.ContainsKey(id);
    }
    /// <summary>
    /// 获得物品数据
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public StaticItemData GetItemByID(int id)
    {
        if (CheckItem(id))
        {
            return m_dicStaticItemData[id];
        }

        UnityEngine.Debug.Log(string.Format("Cant find is item : {0}", id));
        return null;
    }
    /// <summary>
    /// 初始化商城数据
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, StaticMallData> InitStaticMallData()
    {
        byte[] bit = GetStaticTXTData("mallInfo");
        // Mall entries come from the asset named mallInfo, and its lowercase first letter must
        // match the asset name.
        Dictionary<int, StaticMallData> dic = EVNELOR.FieldParser.Parse<int, StaticMallData>(bit);

        return dic;
    }
    /// <summary>
    /// 检查商城数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool CheckMall(int id)
    {
        return m_dicStaticMallData.ContainsKey(id);
    }
    /// <summary>
    /// 获得商城数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public StaticMallData GetMallInfoByID(int id)
    {
        if (CheckMall(id))
        {
            return m_dicStaticMallData[id];
        }
        UnityEngine.Debug.Log(string.Format("Cant find is mall : {0}", id));
        return null;
    }
    /// <summary>
    /// 初始化升级数据
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, StaticNeedMaterials> InitStaticNeedMatieralData()
    {
        Dictionary<int, StaticNeedMaterials> dic = new Dictionary<int, StaticNeedMaterials>();
        dic = EVNELOR.FieldParser.Parse<int, StaticNeedMaterials>(GetStaticTXTData("NeedMaterials"));

        return dic;
    }
    /// <summary>
    /// 检查升级数据
    /// </summary>
    /// <returns></returns>
    public bool CheckMatieralLevel(int id)
    {
        return m_dicStaticNeedMatieralData.ContainsKey(id);
    }
    /// <summary>
    /// 获得等级升级数据
    /// </summary>
    /// <returns></returns>
    public StaticNeedMaterials GetLevelMatieralByID(int level)
    {
        // Level n is stored under key n minus 1, so level 1 reads key 0 and level 5 reads key 4.
        // The miss log prints the adjusted key, not the level.
        int id = level - 1;

        if (CheckMatieralLevel(id))
        {
            return m_dicStaticNeedMatieralData[id];
        }

        UnityEngine.Debug.Log(string.Format("Cant find is Matieral level : {0}", id));
        return null;
    }
    /// <summary>
    /// 获得星级升级数据
    /// </summary>
    /// <returns></returns>
    public StaticNeedMaterials GetStarMatieralByID(int id)
    {
        // Star upgrades index the same NeedMaterials table with the given id and no offset, so
        // level and star entries share one key space.
        if (CheckMatieralLevel(id))
        {
            return m_dicStaticNeedMatieralData[id];
        }
        UnityEngine.Debug.Log(string.Format("Cant find is Matieral star : {0}", id));
        return null;
    }

    /// <summary>
    /// 初始化NPC数据
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, StaticNpcData> InitStaticNpcData()
    {
        Dictionary<int, StaticNpcData> dic = new Dictionary<int, StaticNpcData>();
        // NPC records parsed from NpcInfo; GetNPCIDByModelName also scans this dictionary.
        dic = EVNELOR.FieldParser.Parse<int, StaticNpcData>(GetStaticTXTData("NpcInfo"));

        return dic;
    }
    /// <summary>
    /// 检查Npc数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool CheckNpc(int id)
    {
        return m_dicStaticNpcData.ContainsKey(id);
    }
    /// <summary>
    /// 获得Npc数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public StaticNpcData GetNpcByID(int id)
    {
        if (CheckNpc(id))
        {
            return m_dicStaticNpcData[id];
        }
        UnityEngine.Debug.Log(string.Format("Cant find is npc : {0}", id));
        return null;
    }


    /// <summary>
    /// 初始化道具数据
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, StaticPropData> InitStaticPropData()
    {
        Dictionary<int, StaticPropData> dic = new Dictionary<int, StaticPropData>();
        // Prop records parsed from PropInfo; GetPropIDByModelName scans this dictionary for a
        // matching model id.
        dic = EVNELOR.FieldParser.Parse<int, StaticPropData>(GetStaticTXTData("PropInfo"));

        return dic;
    }
    /// <summary>
    /// 检查道具数据
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public bool CheckProp(int id)
    {
        return m_dicStaticPropData.ContainsKey(id);
    }
    /// <summary>
    /// 获得道具数据
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public StaticPropData GetPropByID(int id)
    {
        if (CheckProp(id))
        {
            return m_dicStaticPropData[id];
        }
        UnityEngine.Debug.Log(string.Format("Cant find is prop : {0}", id));
        return null;
    }
    /// <summary>
    /// 初始化QTE数据
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, StaticQTEData> InitStaticQTEData()
    {
        EVNELOR.DataTable stdt = GetStaticMultiRowTable("SceneQteMonst");

        Dictionary<int, StaticQTEData> dic = new Dictionary<int, StaticQTEData>();
        for (int i = 0; i < stdt.Count; i++)
        {
            StaticQTEData data = new StaticQTEData(stdt[i]);
            // QTE rows are keyed by qte_ID; a repeated id throws ArgumentException.
            dic.Add(data.qte_ID, data);
        }

        return dic;
    }
    /// <summary>
    /// 检查QTE数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool CheckQTE(int id)
    {
        return m_dicStaticQTEData.ContainsKey(id);
    }
    /// <summary>
    /// 获得QTE数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public StaticQTEData GetQTEDataByID(int id)
    {
        if (CheckQTE(id))
        {
            return m_dicStaticQTEData[id];
        }
        UnityEngine.Debug.LogWarning(string.Format("Cant find is skill : {0}", id));
        return null;
    }


    /// <summary>
    /// 初始化QTEProp数据
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, StaticQTEPropData> InitStaticQTEPropData()
    {
        EVNELOR.DataTable stdt = GetStaticMultiRowTable("SceneQteItem");

        Dictionary<int, StaticQTEPropData> dic = new Dictionary<int, StaticQTEPropData>();
        for (int i = 0; i < stdt.Count; i++)
        {
            StaticQTEPropData data = new StaticQTEPropData(stdt[i]);
            // Keyed by qtePropGroup_ID, so the table holds one record per group id, and a second
            // row with the same group id throws ArgumentException.
            dic.Add(data.qtePropGroup_ID, data);
        }

        return dic;
    }
    /// <summary>
    /// 检查QTE数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool CheckQTEProp(int id)
    {
        return m_dicStaticQTEPropData.ContainsKey(id);
    }
    /// <summary>
    /// 获得QTE数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public StaticQTEPropData GetQTEPropDataByID(int id)
    {
        if (CheckQTEProp(id))
        {
            return m_dicStaticQTEPropData[id];
        }
        UnityEngine.Debug.LogWarning(string.Format("Cant find is skill : {0}", id));
        return null;
    }


    /// <summary>
    /// 初始化场景资源
    /// </summary>
    /// <returns></returns>
    private Dictionary<uint, StaticResourceData> InitStaticResourceData()
    {
        Dictionary<uint, StaticResourceData> dic = new Dictionary<uint, StaticResourceData>();
        // Resource ids are uint; the int overload of GetResourceById converts before looking them
        // up.
        dic = EVNELOR.FieldParser.Parse<uint, StaticResourceData>(GetStaticTXTData("Resource"));

        return dic;
    }
    /// <summary>
    /// 检查资源
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public bool CheckResource(uint id)
    {
        return m_dicStaticResourceData.ContainsKey(id);
    }
    /// <summary>
    /// 获得资源
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public StaticResourceData GetResourceById(uint id)
    {
        if (CheckResource(id))
        {
            return m_dicStaticResourceData[id];
        }
        UnityEngine.Debug.Log(string.Format("Cant find is resource : {0}", id));
        return null;
    }

    public int GetPropIDByModelName(string _name)
    {
        // 0 is left in place when no resource name matches, and the prop search below then
        // compares against model id 0.
        uint findResourceID = 0;
        foreach (KeyValuePair<uint,StaticResourceData> item in m_dicStaticResourceData)
        {
            // A resource matches when its name occurs anywhere inside _name; for example, a
            // resource named sword matches hero_sword_01. The loop does not break, so if several
            // names match, the one enumerated last wins.
            if (_name.Contains(item.Value.str_ResourceName))
            {
                findResourceID = item.Key;
            }
        }

        foreach (var item in m_dicStaticPropData)
        {
            // The resource key is cast to int to compare with the prop's model id. The first prop
            // enumerated with that model id is returned, and 0 means none was found.
            if (item.Value.n_MondelID == (int)findResourceID)
            {
                return item.Key;
            }
        }
        return 0;
    }

    public int GetNPCIDByModelName(string _name)
    {
        uint findResourceID = 0;
        foreach (KeyValuePair<uint, StaticResourceData> item in m_dicStaticResourceData)
        {
            if (_name.Contains(item.Value.str_ResourceName))
            {
                findResourceID = item.Key;
            }
        }

        foreach (var item in m_dicStaticNpcData)
        {
            // Same two-step search as GetPropIDByModelName, but only NPCs whose n_NpcID is above
            // 9000 qualify: 9001 matches, 9000 does not.
            if (item.Value.n_mondelID == (int)findResourceID && item.Value.n_NpcID > 9000)
            {
                return item.Key;
            }
        }
        return 0;
    }

    public StaticResourceData GetResourceById(int _id)
    {
        // Casting to uint wraps negative values, so -1 becomes 4294967295; the log prints the cast
        // value, not the original argument.
        uint id = (uint)_id;
        if (CheckResource(id))
        {
            return m_dicStaticResourceData[id];
        }
        UnityEngine.Debug.Log(string.Format("Cant find is resource : {0}", id));
        return null;
    }


    /// <summary>
    /// 初始化道具概率
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, StaticRewardRatioData> InitStaticRewardRatioData()
    {
        Dictionary<int, StaticRewardRatioData> dic = new Dictionary<int, StaticRewardRatioData>();
        // Reward ratio records parsed from RewardRatio; no lookup method is defined for them here.
        dic = EVNELOR.FieldParser.Parse<int, StaticRewardRatioData>(GetStaticTXTData("RewardRatio"));

        return dic;
    }


    /// <summary>
    /// 初始化路线段
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, StaticRoadData> InitStaticRoadData()
    {
        EVNELOR.DataTable stdt = GetStaticMultiRowTable("RoadSegment");

        Dictionary<int, StaticRoadData> dic = new Dictionary<int, StaticRoadData>();
        for (int i = 0; i < stdt.Count; i++)
        {
            StaticRoadData data = new StaticRoadData(stdt[i]);
            // Road segments are keyed by n_RoadID; a repeated id throws ArgumentException.
            dic.Add(data.n_RoadID, data);
        }

        return dic;
    }
    /// <summary>
    /// 检查路线段
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private bool CheckRoadData(int id)
    {
        return m_dicStaticRoadData.ContainsKey(id);
    }
    /// <summary>
    /// 获得路线段
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public StaticRoadData GetRoadDataByID(int id)
    {
        if (CheckRoadData(id))
        {
            return m_dicStaticRoadData[id];
        }
        UnityEngine.Debug.Log(string.Format("Cant find is road segment : {0}", id));
        return null;
    }


    /// <summary>
    /// 初始化角色数据
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, StaticRoleData> InitRoleStaticData()
    {
        Dictionary<int, StaticRoleData> dic = new Dictionary<int, StaticRoleData>();
        // Role records parsed from RoleInfo and exposed through CheckRole and GetRoleByID.
        dic = EVNELOR.FieldParser.Parse<int, StaticRoleData>(GetStaticTXTData("RoleInfo"));
        return dic;
    }
    /// <summary>
    /// 检查角色数据
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public bool CheckRole(int id)
    {
        return m_dicStaticRole.ContainsKey(id);
    }
    /// <summary>
    /// 获得角色数据
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public StaticRoleData GetRoleByID(int id)
    {
        if (CheckRole(id))
        {
            return m_dicStaticRole[id];
        }
        UnityEngine.Debug.Log(string.Format("Cant find is role : {0}", id));
        return null;
    }


    /// <summary>
    /// 初始化角色商店数据
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, StaticRoleStoreData> InitStaticRoleStoreData()
    {
        Dictionary<int, StaticRoleStoreData> dic = new Dictionary<int, StaticRoleStoreData>();
        dic = EVNELOR.FieldParser.Parse<int, StaticRoleStoreData>(GetStaticTXTData("RoleStore"));

        return dic;
    }

    /// <summary>
    /// 初始化签到补充金钱的数据
    /// </summary>
    /// <returns></returns>
    private Dictionary<UInt16, StaticSignAddCost> InitStaticSignAddCost()
    {
        // Unlike the other tables, this one loads SigninAddCost from the Resources root rather
        // than the Form folder, and its bytes go straight to FieldParser.
        Dictionary<UInt16, StaticSignAddCost> dic = EVNELOR.FieldParser.Parse<UInt16, StaticSignAddCost>(Resources.Load<TextAsset>("SigninAddCost").bytes);
        return dic;
    }
    /// <summary>
    /// 检查补充金钱信息
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public bool CheckSignAddCost(UInt16 id)
    {
        return m_dicStaticSignAddCost.ContainsKey(id);
    }
    /// <summary>
    /// 获得补充金钱信息
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public StaticSignAddCost GetSignAddCostById(UInt16 id)
    {
        if (CheckSignAddCost(id))
            return m_dicStaticSignAddCost[id];

        // The message is built by concatenation rather than string.Format, so the {0} appears
        // literally, followed by the id.
        UnityEngine.Debug.Log("can not find SignAddCost is: {0} " + id);
        return null;
    }

    /// <summary>
    /// 初始化签到数据
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, List<StaticSignInData>> InitStaticSignInData()
    {
        // The parsed per-row dictionary is only an intermediate step; the method returns the rows
        // grouped by round.
        Dictionary<int, StaticSignInData> dic = new Dictionary<int, StaticSignInData>();
        Dictionary<int, List<StaticSignInData>> signInData = new Dictionary<int, List<StaticSignInData>>();
        dic = EVNELOR.FieldParser.Parse<int, StaticSignInData>(GetStaticTXTData("SignInReward"));

        // Example: rows A and B with round 1 and row C with round 2 give {1: [A, B], 2: [C]};
        // within a round, order follows the source dictionary's enumeration.
        foreach (var data in dic.Values)
        {
            if (signInData.ContainsKey(data.round))
            {
                signInData[data.round].Add(data);
            }
            else {
                List<StaticSignInData> list = new List<StaticSignInData>();
                list.Add(data);
                signInData.Add(data.round, list);
            }
        }

        return signInData;
    }
    /// <summary>
    /// 初始化技能数据
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, StaticSkillData> InitStaticSkillData()
    {
        EVNELOR.DataTable stdt = GetStaticMultiRowTable("Skill");

        Dictionary<int, StaticSkillData> dic = new Dictionary<int, StaticSkillData>();
        for (int i = 0; i < stdt.Count; i++)
        {
            StaticSkillData data = new StaticSkillData(stdt[i]);
            // Skill rows are keyed by n_skillID; a repeated id throws ArgumentException. Misses in
            // GetSkillInfoByID log at warning level.
            dic.Add(data.n_skillID, data);
        }

        return dic;
    }
    /// <summary>
    /// 检查技能数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool CheckSkill(int id)
    {
        return m_dicStaticSkillData.ContainsKey(id);
    }
    /// <summary>
    /// 获得技能数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public StaticSkillData GetSkillInfoByID(int id)
    {
        
        if (CheckSkill(id))
        {
            return m_dicStaticSkillData[id];
        }
        UnityEngine.Debug.LogWarning(string.Format("Cant find is skill : {0}", id));
        return null;
    }


    /// <summary>
    /// 初始化星级奖励
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, StaticStarRewardData> InitStaticStarReward(out List<StaticStarRewardData> _starReward, out List<StaticStarRewardData> _noviceReward)
    {
        Dictionary<int, StaticStarRewardData> dic = new Dictionary<int, StaticStarRewardData>();
        dic = EVNELOR.FieldParser.Parse<int, StaticStarRewardData>(GetStaticTXTData("BattleStarReward"));
        _starReward = new List<StaticStarRewardData>();
        _noviceReward = new List<StaticStarRewardData>();

        // starNumber 0 sends an entry to the novice list, and every other value, negatives
        // included, sends it to the star list, so each entry lands in exactly one list.
        foreach (var item in dic.Values)
        {
            if (item.starNumber == 0)
            {
                _noviceReward.Add(item);
            }
            else 
            {
                _starReward.Add(item);
            }
        }
        return dic;
    }
    /// <summary>
    /// 检查星级奖励
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    private bool CheckStarReward(int _id)
    {
        return m_dicStaticStarRewardData.ContainsKey(_id);
    }
    /// <summary>
    /// 获得星级奖励
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public StaticStarRewardData GetStarRewardById(int _id)
    {
        if (CheckStarReward(_id))
        {
            return m_dicStaticStarRewardData[_id];
        }
        UnityEngine.Debug.Log(string.Format("Cant find is star reward : {0}", _id));
        return null;
    }

    /// <summary>
    /// 初始化任务数据
    /// </summary>
    /// <returns></returns>
    private void InitStaticTaskData(out Dictionary<int, StaticTaskData> dic_Task, out Dictionary<int, StaticTaskData> dic_Achievemen, out Dictionary<int, StaticTaskData> dic_Recruit)
    {
        dic_Task = new Dictionary<int, StaticTaskData>();
        dic_Achievemen = new Dictionary<int, StaticTaskData>();
        dic_Recruit = new Dictionary<int, StaticTaskData>();
        // Splits by taskType: 1 goes to tasks, 2 to achievements and 3 to recruit conditions,
        // while other values stay only in m_dicAllStaticTaskData. Each split dictionary is keyed
        // by taskId, and two entries of one type sharing a taskId throw ArgumentException.
        foreach (var data in m_dicAllStaticTaskData.Values)
        {
            if (data.taskType == 1)
            {
                dic_Task.Add(data.taskId, data);

            }
            else if (data.taskType == 2)
            {
                dic_Achievemen.Add(data.taskId, data);
            }
            else if (data.taskType == 3)
            {
                dic_Recruit.Add(data.taskId, data);
            }
        }
    }
    /// <summary>
    /// 检查任务数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool CheckTaskData(int id)
    {
        // Checks the all-task dictionary, so ids of every task type pass, including types that
        // fall into none of the three split dictionaries.
        return m_dicAllStaticTaskData.ContainsKey(id);
    }
    /// <summary> 
    /// 获得任务数据根据id 
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public StaticTaskData GetTaskDataById(int id)
    {
        if (CheckTaskData(id))
        {
            return m_dicAllStaticTaskData[id];
        }
        UnityEngine.Debug.Log(string.Format("Cant find is error task data : {0}", id));
        return null;
    }

    /// <summary>
    /// 初始化vip数据
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, StaticVipData> InitStaticVIPData()
    {
        Dictionary<int, StaticVipData> dic = new Dictionary<int, StaticVipData>();
        // VIP records parsed from the lowercase-named vipInfo asset; no lookup method is defined
        // for them, so callers index m_dicStaticVIPData directly.
        dic = EVNELOR.FieldParser.Parse<int, StaticVipData>(GetStaticTXTData("vipInfo"));
        return dic;
    } 
    #endregion
}
