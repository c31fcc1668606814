/*
 * Map is a singleton that runs one battle's road, item and monster flow. Init resets all run state
 * and draws the round layout, StartGame asks MonsterGenerateCtrl for the first part, and Update
 * forwards to RoadManager every frame until the player passes OverGeneratePos. Road tiles, props,
 * monsters and curve roads are spawned from named PoolManager pools, and items and monsters are
 * tracked in totalItemPool and totalMosterPool. CheckGenerate watches those two lists; once both
 * are empty and no generation is running, it starts a coroutine that moves to the next road and
 * creates the next part. The remaining helpers convert between world positions and cell indices on
 * a grid seven cells wide.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;
using System.Collections;
using System;

public class Map : MonoBehaviour {
    /// <summary>
    /// Set in Awake, and again in Init if it is still null; the rest of the class and Update read
    /// it as the single live Map.
    /// </summary>
    public static Map instance;
    /// <summary>
    /// Together with Z_START_OFFSET this gives the position of cell 0, (-3.5, 1). Each column adds
    /// one unit of x, so the seven columns span x = -3.5 to 2.5.
    /// </summary>
    private const float X_START_OFFSET = -3.5f;
    private const float Z_START_OFFSET = 1f;
    private const uint MAX_ROAD_POOL_SIZE = 3;

    [HideInInspector]
    public StaticBattleSceneData sceneRoadData;
    [HideInInspector]
    public Transform mapParent;
    [HideInInspector]
    public Transform CurveRoadParent;
    /// <summary>
    /// CreatMap uses element 0 as the road for count 0 instead of spawning a tile.
    /// </summary>
    public RoadCtrl[] roadCtrlLst = new RoadCtrl[1];
    [HideInInspector]
    public int makeEmptyRoadCount;
    [HideInInspector]
    public bool OverGame;
    [HideInInspector]
    public bool isInGenerate;    // 判断是否正在生成

    [HideInInspector]
    public bool isBossExit;    // boss出现的时候，小怪包隐藏

    /// <summary>
    /// Passed unchanged to MonsterGenerateCtrl.CreateOnePart and
    /// RoadManager.CheckAndMoveToRoadTransfer.
    /// </summary>
    [HideInInspector]
    public uint currObjIndex;
    /// <summary>
    /// Current round number, compared against TransferGate, NBMonster and m_maxRoundMark in
    /// ReturnEndlessLevelRoadId; initRoundMark resets it to 0.
    /// </summary>
    [HideInInspector]
    public int m_currRoundMark;
    [HideInInspector]
    public int m_maxRoundMark;
    /// <summary>
    /// In battle id 10000 this flag tells CheckNextRoad that the endless boss has been killed.
    /// </summary>
    [HideInInspector]
    public bool IsLastPartBoss;
    [HideInInspector]
    public bool GameBegin;

    /// <summary>
    /// Where CreatMap places the next tile. After each placement it becomes that tile's endPos, so
    /// tiles chain end to start.
    /// </summary>
    Vector3 m_roadClonePos = Vector3.zero;
    [HideInInspector]
    public bool isReadyOver = false;
    /// <summary>
    /// Reference point for the end-of-game check in Update; the player must be more than 15 units
    /// past it along its forward axis.
    /// </summary>
    public Vector3 OverGeneratePos = new Vector3(0, 0, 0);
    RoadCtrl m_wasteRoad = null;
    /// <summary>
    /// Last non-zero nextRotation seen by CreatMap, applied to following tiles that declare no turn
    /// of their own.
    /// </summary>
    Vector3 m_lastRoadRotatin;

    // 实现缓存池
    [HideInInspector]
    public List<RoadCtrl> mapPool = new List<RoadCtrl>();

    /// <summary>
    /// Filled in Init with two scene names; CreatMap picks index 0 or 1 at random as the default
    /// tile name.
    /// </summary>
    List<string> testLst = new List<string>();
    /// <summary>
    /// Every item created through CreateItem or CreateQteItem until DestoryItem or ClearItem
    /// removes it. While it is non-empty, CheckGenerate will not start the next road.
    /// </summary>
    List<Item> totalItemPool = new List<Item>();
    [HideInInspector]
    public List<Monster> totalMosterPool = new List<Monster>();

    /// <summary>
    /// The transfer-gate and special-monster settings below are redrawn by InitTransferData. Each
    /// flag says whether the event happens this run, and its paired int gives the round in which it
    /// happens.
    /// </summary>
    bool isTransferGate;
    int TransferGate;
    bool isNBMonster;
    int NBMonster;

    public List<MonsterCtrl> hideMonsterPool = new List<MonsterCtrl>();    // boss出现时隐藏的monster对象池
    public List<ItemCtrl> hideItemPool = new List<ItemCtrl>();    // boss出现时隐藏的item对象池
    public GameObject itemPa;
    public GameObject monsterPa;
    public void Awake() {
        instance = this;
    }
    int tempCount;
    /// <summary>
    /// Curve road spawned by the last CreateCurveRoad call; OutCurveRoad despawns it. A second
    /// spawn replaces the reference.
    /// </summary>
    PathDatas pathData;

    uint m_aveRoundValue {// 默认不会超过10
        get {
            // Integer division. initRoundMark keeps m_maxRoundMark in 11..14, so (8..11)/7 gives 1
            // in every case.
            return (uint)((m_maxRoundMark - 3) / 7);
        }
    }
    /// <summary>
    /// With m_maxRoundMark = 12: average 1, first part 2, second part 12 - 2 - 3 = 7, third part 9.
    /// </summary>
    uint m_firstPartRound { get { return m_aveRoundValue * 2; } }
    uint m_secondPartRound { get { return ((uint)m_maxRoundMark - 2 * m_aveRoundValue) - 3; } }
    uint m_thirdPartRound { get { return ((uint)m_maxRoundMark - 3); } }

    /// <summary>
    /// Resets a run in order: it reads the battle data, sets the round count to 1, destroys the old
    /// tiles under mapParent, and clears flags and pools. It then fills gradList and draws a new
    /// round layout. initRoundMark already calls InitTransferData, so the call after it draws the
    /// transfer data once more.
    /// </summary>
    public void Init() {
        if(instance == null){
            instance = this;
        }
        sceneRoadData = CoreDataManager.Instance.BattleData;
        CoreDataManager.CurrentRountCount = 1;
        m_roadClonePos = Vector3.zero;
        mapPool = new List<RoadCtrl>();
		testLst.Add("scene_city_03");
        testLst.Add("scene_city_04");
        NGUITools.DestroyChildren(mapParent);
        isBossExit = false;
        OverGame = false;
        isReadyOver = false;
        IsLastPartBoss = false;
        m_currRoundMark = 0;
        OverGeneratePos = Vector3.zero;
        m_lastRoadRotatin = Vector3.zero;
        m_wasteRoad = null;
        mapPool = new List<RoadCtrl>();
        hideMonsterPool = new List<MonsterCtrl>();
        hideItemPool = new List<ItemCtrl>();
        
        InitGradList();

        initRoundMark();
        InitTransferData();
    }

    /// <summary>
    /// In endless stage, this method is used to refresh the generate data.
    /// </summary>
    public void StartGame() {
        initRoundMark();
        InitTransferData();
        GameBegin = true;
        MonsterGenerateCtrl.Instance.CreateOnePart(currObjIndex);
        
        if(CoreDataManager.Instance.BattleData.id == 4) {
        
			ChatManager.instance.ShowChat(22, null);
        }
    }

    public void initRoundMark() {
        // Integer Random.Range excludes its upper bound, so the maximum round is 11 to 14.
        m_maxRoundMark = UnityEngine.Random.Range(11, 15);
        m_currRoundMark = 0;
        InitTransferData();
    }

    /// <summary>
    /// Does nothing before StartGame. Once isReadyOver is set, it checks each frame whether the
    /// player is far enough past OverGeneratePos. After OverGame is set it returns early, so
    /// RoadManager.UpdateRoad is no longer called.
    /// </summary>
    void Update() {
        if (!GameBegin) {
            return;
        }
        if(isReadyOver) {
            if(instance.OverGame) {
                return;
            }
            if(CheckOverDistance(OverGeneratePos, GameManager.instance.playerParent.position, 15f)) {  // 结束
                // OverGame is set first so this branch runs only once. Bullets are then cleared
                // and role 0 is marked as the winner.
                instance.OverGame = true;
                BullteManager.DestroyAllBullte();
                GameManager.gameBase.GetRole(0).type = CharacterType.Winner;
                return;
            }
        }
        RoadManager.Instance.UpdateRoad();
    }

    /// <summary>
    /// Measures progress along one axis only. It uses z when forward.x is exactly 0, otherwise x,
    /// and multiplies by the forward sign so moving backwards gives a negative value. Example:
    /// forward (0,0,1), start z 100, player z 116 gives 16 &gt; 15, which returns true. Forward
    /// (-1,0,0), start x 0, player x -20 gives 20, also true.
    /// </summary>
    bool CheckOverDistance(Vector3 _starPos, Vector3 _tarPos, float _dis) {
        if (GameManager.instance.playerParent.forward.x == 0) {
            if ((GameManager.instance.playerParent.forward.z * (_tarPos.z - _starPos.z)) > _dis) {
                return true;
            }
        } else {
            if ((GameManager.instance.playerParent.forward.x * (_tarPos.x - _starPos.x)) > _dis) {
                return true;
            }
        }
        return false;
    }

    void InitTransferData() {
        // Range(1, 101) yields 1..100, so each event has a 30% chance. Each event round is drawn
        // from 2..7.
        isTransferGate = (UnityEngine.Random.Range(1, 101) <= 30) ? true : false;
        TransferGate = UnityEngine.Random.Range(2, 8);
        isNBMonster = (UnityEngine.Random.Range(1, 101) <= 30) ? true : false;
        NBMonster = UnityEngine.Random.Range(2, 8);
        // When both events are on and land in the same round, the special monster moves one round
        // earlier, or one later if that would fall below 2. Both on 5 gives NBMonster 4; both on 2
        // gives NBMonster 3. This keeps the two events in different rounds.
        if (isNBMonster && isTransferGate) {
            if (NBMonster == TransferGate) {
                NBMonster = ((TransferGate - 1) < 2) ? (TransferGate + 1) : (TransferGate - 1);
            }
        }
    }

    //生成一整个轮次
    void CreatMap(uint _currCount) {
        int nowMap = UnityEngine.Random.Range(0, 2);
        string str = testLst[nowMap];
        RoadCtrl road = roadCtrlLst[0];
        if (_currCount >= 1) {
            // For battle type 2 every eighth tile is a pass tile: counts 7, 15, 23 and so on,
            // where count + 1 is a multiple of 8.
            if (sceneRoadData.type == 2) {
                if (_currCount > 0 && ((_currCount + 1) % 8) == 0) {
                    str = "scene_pass_01";
                }
            } else {
                // Otherwise the count is a 1-based index into the road group's RoadId list. Counts
                // past the end of that list use the pass tile.
                if (_currCount > (CoreStaticDataManager.instance.GetBattleRoadByID(sceneRoadData.roadGroup).RoadId.Length)) {
                    str = "scene_pass_01";
                } else {
                    str = CoreStaticDataManager.instance.GetResourceById(CoreStaticDataManager.instance.GetBattleRoadByID(sceneRoadData.roadGroup).RoadId[_currCount - 1]).str_ResourceName;
                }
            }

            road = (PoolManager.Pools["Map"].Spawn(str)).gameObject.GetComponent<RoadCtrl>();
            road.gameObject.transform.position = m_roadClonePos;
            road.gameObject.name = str;
            //将地图块放到指定的父对象下面
            road.gameObject.transform.parent = mapParent;
        }

        if (road == null) {
            return;
        }
        //记录该地图是该轮次的第几个
        road.thisRoadCount = _currCount;
        //判断是否需要旋转
        if (road.nextRotation == Vector3.zero && m_lastRoadRotatin != Vector3.zero) {
            if (m_lastRoadRotatin.x == 0) {
                road.gameObject.transform.localRotation = Quaternion.Euler(0, 180 * m_lastRoadRotatin.z, 0);
            } else {
                road.gameObject.transform.localRotation = Quaternion.Euler(0, 90 * m_lastRoadRotatin.x, 0);
            }

            road.selfRotation = m_lastRoadRotatin;
        } else {
            m_lastRoadRotatin = road.nextRotation;
        }

        m_roadClonePos = road.endPos.position;
        mapPool.Add(road);
    }
    /// <summary>
    /// 地图块进入对象池
    /// </summary>
    public void DestoryRoad(RoadCtrl _raod) {
        // The IsSpawned check makes a repeated call, or a call for a tile not from the "Map" pool,
        // do nothing.
        if (PoolManager.Pools["Map"].IsSpawned(_raod.transform)) {
            PoolManager.Pools["Map"].Despawn(_raod.transform);
        }
    }
    /// <summary>
    /// Chooses the road data id for the current round. A transfer-gate round wins first, then a
    /// special-monster round; otherwise the round's place relative to m_maxRoundMark decides. With
    /// a maximum of 12, rounds 0..9 draw a monster road, 10 a boss, 11 the empty road and 12 a
    /// reward. Any other round, such as one above the maximum, keeps the empty road id.
    /// </summary>
    public int ReturnEndlessLevelRoadId() {
        int roadID = CoreStaticDataManager.instance.m_StaticRoadData_Empty.ID;
        // 如果本关有传送门，且是传送门出现那一轮，请求传送门数据，覆盖掉怪物数据
        if (isTransferGate) {
            if (TransferGate == m_currRoundMark) {
                // Integer Random.Range excludes Count, so the drawn index is always below the list
                // size.
                int t_nowTransferGate = UnityEngine.Random.Range(0, CoreStaticDataManager.instance.m_disStaticRoadData_TransferGate.Count);
                roadID = CoreStaticDataManager.instance.m_disStaticRoadData_TransferGate[t_nowTransferGate].ID;
                return roadID;
            }
        }
        // 如果本关有特殊怪，且是特殊怪月出现那一轮，请求特殊怪数据，覆盖掉怪物数据
        if (isNBMonster) {
            if (NBMonster == m_currRoundMark) {
                int t_nowNBMonster = UnityEngine.Random.Range(0, CoreStaticDataManager.instance.m_disStaticRoadData_NBMonster.Count);
                roadID = CoreStaticDataManager.instance.m_disStaticRoadData_NBMonster[t_nowNBMonster].ID;
                return roadID;
            }
        }

        if (m_currRoundMark <= (m_maxRoundMark - 3)) {
            int roundMon = UnityEngine.Random.Range(0, CoreStaticDataManager.instance.m_dicStaticRoadData_Monster_Endless.Count);
            roadID = CoreStaticDataManager.instance.m_dicStaticRoadData_Monster_Endless[roundMon].ID;
        } else if (m_currRoundMark == (m_maxRoundMark - 2)) {
            int roundBoss = UnityEngine.Random.Range(0, CoreStaticDataManager.instance.m_dicStaticRoadData_Boss.Count);
            roadID = CoreStaticDataManager.instance.m_dicStaticRoadData_Boss[roundBoss].ID;
        } else if (m_currRoundMark == (m_maxRoundMark - 1)) {
            roadID = CoreStaticDataManager.instance.m_StaticRoadData_Empty.ID;
        } else if (m_currRoundMark == (m_maxRoundMark)) {
            int roundReward = UnityEngine.Random.Range(0, CoreStaticDataManager.instance.m_disStaticRoadData_Reward.Count);
            roadID = CoreStaticDataManager.instance.m_disStaticRoadData_Reward[roundReward].ID;
        }
        return roadID;
    }
    public void ClearAllData() {
        ClearItem();
        ClearMonster();
    }
    #region item

    /// <summary>
    /// 创建道具对象实例，若道具id错误，返回null。创建后设置位置，设置父对象
    /// </summary>
    public ItemCtrl CreateItem(int _itemID, Vector3 _pos) {
        GameObject obj = PoolManager.Pools["Prop"].Spawn(CoreStaticDataManager.instance.GetResourceById(CoreStaticDataManager.instance.GetPropByID(_itemID).n_MondelID).str_ResourceName).gameObject;
        ItemCtrl ctrl = obj.GetComponent<ItemCtrl>();
        if (ctrl == null) {
            Debug.LogWarning("cont find prop " + _itemID);
            return null;
        }

        ctrl.IsQteItem = false;
        ctrl.itemId = _itemID;
        ctrl.isGet = false;
        ctrl.item = new Item(_itemID, ctrl);
        ctrl.transform.position = _pos;
        ctrl.transform.parent = itemPa.transform;
        totalItemPool.Add(ctrl.item);
		
        if(ctrl.item.itemInfo.itemType == PropType.TransferGate) {
            CreateCurveRoad(ctrl.item.itemInfo.propData.param01, ctrl.item.itemInfo.propData.param02);
			
			ChatManager.instance.ShowChat(8, null);
        }
        return ctrl;
    }

    /// <summary>
    /// Same steps as CreateItem, but it flags the item as QTE and shows no chat for a transfer
    /// gate.
    /// </summary>
    public ItemCtrl CreateQteItem(int _itemID, Vector3 _pos) {
        GameObject obj = PoolManager.Pools["Prop"].Spawn(CoreStaticDataManager.instance.GetResourceById(CoreStaticDataManager.instance.GetPropByID(_itemID).n_MondelID).str_ResourceName).gameObject;
        ItemCtrl ctrl = obj.GetComponent<ItemCtrl>();
        if (ctrl == null) {
            Debug.LogWarning("cont find prop " + _itemID);
            return null;
        }

        ctrl.IsQteItem = true;
        ctrl.itemId = _itemID;
        ctrl.isGet = false;
        ctrl.item = new Item(_itemID, ctrl);
        ctrl.transform.position = _pos;
        ctrl.transform.parent = itemPa.transform;
        totalItemPool.Add(ctrl.item);
        if (ctrl.item.itemInfo.itemType == PropType.TransferGate) {
            CreateCurveRoad(ctrl.item.itemInfo.propData.param01, ctrl.item.itemInfo.propData.param02);
        }
        return ctrl;
    }

    /// <summary>
    /// Destroys the objects outright instead of despawning them. In ClearAllData this runs before
    /// ClearMonster, so only the check after ClearMonster can see both lists empty.
    /// </summary>
    void ClearItem() {
        for (int i = 0; i < totalItemPool.Count; i++) {
            Destroy(totalItemPool[i].itemCtrl.gameObject);
        }
        totalItemPool.Clear();
        CheckGenerate();
    }

    /// <summary>
    /// 道具从存在的怪物池中移除，若道具是传送门道具，触发弯道出弯事件，移除后检查是否触发下一轮生怪。最后从游戏世界对象树中移除。
    /// </summary>
    public void DestoryItem(ItemCtrl _item) {
        if (_item.item.itemInfo.itemType == PropType.TransferGate) {
            OutCurveRoad();
        }
        if (totalItemPool.Contains(_item.item)) {
            totalItemPool.Remove(_item.item);
        }
        CheckGenerate();
        if (PoolManager.Pools["Prop"].IsSpawned(_item.item.thisT)) {
            PoolManager.Pools["Prop"].Despawn(_item.item.thisT);
        }
    }
    #endregion

    #region monster

    /// <summary>
    /// 创建怪物对象，如果队列中只有一个怪，怪物设置坐标后直接添加到世界中。若队列中有多个怪，加入对象池，不直接激活进入游戏世界，等待需求时激活
    /// </summary>
    public void CreateMonster(int _monsterID, Vector3 _pos) {
        GameObject obj = PoolManager.Pools["Monster"].Spawn(CoreStaticDataManager.instance.GetResourceById(CoreStaticDataManager.instance.GetNpcByID(_monsterID).n_mondelID).str_ResourceName).gameObject;
        MonsterCtrl ctrl = obj.GetComponent<MonsterCtrl>();
        ctrl.CreateSelf = false;
        ctrl.transform.rotation = Quaternion.Euler(0f, 179f, 0f);
        if (ctrl == null) {
            Debug.LogWarning("cont find npc " + _monsterID);
            return;
        }
        ctrl.transform.position = _pos;
        ctrl.transform.parent = monsterPa.transform;
        ctrl.InitMonster(_monsterID);
        ctrl.monster.monsterInfo.isSpecialMonster = false;
        totalMosterPool.Add(ctrl.monster);
        ctrl.gameObject.SetActive(true);
        if (isBossExit) {
            hideMonsterPool.Add(ctrl);
            ctrl.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Special monsters are added to totalMosterPool but are skipped by CheckMonsterPool, so they
    /// do not block OverGenerate. They are never hidden during a boss.
    /// </summary>
    public void CreateSpecialMonster(int _monsterID, Vector3 _pos) {
        GameObject obj = PoolManager.Pools["Monster"].Spawn(CoreStaticDataManager.instance.GetResourceById(CoreStaticDataManager.instance.GetNpcByID(_monsterID).n_mondelID).str_ResourceName).gameObject;
        MonsterCtrl ctrl = obj.GetComponent<MonsterCtrl>();
        ctrl.CreateSelf = false;
        ctrl.transform.rotation = Quaternion.Euler(0f, 179f, 0f);
        if (ctrl == null) {
            Debug.LogWarning("cont find npc " + _monsterID);
            return;
        }
        ctrl.transform.position = _pos;
        ctrl.transform.parent = monsterPa.transform;
        ctrl.InitMonster(_monsterID);
        ctrl.monster.monsterInfo.isSpecialMonster = true;
        totalMosterPool.Add(ctrl.monster);
        ctrl.gameObject.SetActive(true);
    }

    /// <summary>
    /// 按怪物id创建怪物，把怪物实例设置在场景外，移动监听，返回怪物实例
    /// </summary>
    public MonsterCtrl GetMonster(int _monsterID, bool _creatSelf) {
        GameObject obj = PoolManager.Pools["Monster"].Spawn(CoreStaticDataManager.instance.GetResourceById(CoreStaticDataManager.instance.GetNpcByID(_monsterID).n_mondelID).str_ResourceName).gameObject;
        MonsterCtrl ctrl = obj.GetComponent<MonsterCtrl>();
        ctrl.gameObject.layer = 30;  // monster_hide
        ctrl.CreateSelf = _creatSelf;
        ctrl.transform.rotation = Quaternion.Euler(0f, 179f, 0f);
        if (ctrl == null) {
            Debug.LogWarning("cont find npc " + _monsterID);
            return null;
        }
        // Parked far above the play area until the caller moves it.
        ctrl.transform.position = new Vector3(0, 10000, 0);
        ctrl.InitMonster(_monsterID);
        ctrl.monster.monsterInfo.isSpecialMonster = false;
        ctrl.gameObject.SetActive(true);
        return ctrl;
    }

    /// <summary>
    /// Destroys rather than despawns; the generate check runs afterwards with an empty monster
    /// list.
    /// </summary>
    void ClearMonster() {
        for (int i = 0; i < totalMosterPool.Count; i++) {
            Destroy(totalMosterPool[i].mono.gameObject);
        }
        totalMosterPool.Clear();

        CheckGenerate();
    }

    /// <summary>
    /// 怪物设置层，从游戏对象树中移除，回收对象池
    /// </summary>
    public void DestoryMonster(MonsterCtrl _monster) {
        _monster.gameObject.layer = 11;  // monster
        if (PoolManager.Pools["Monster"].IsSpawned(_monster.monster.thisT)) {
            PoolManager.Pools["Monster"].Despawn(_monster.monster.thisT);
        }
    }

    /// <summary>
    /// Removing the last monster can start the next road through CheckGenerate.
    /// </summary>
    public void RemoveMonster(Monster _monster) {
        if (totalMosterPool.Contains(_monster)) {
            totalMosterPool.Remove(_monster);
        }
        CheckGenerate();
    }

    #endregion
    /// <summary>
    /// 当怪物池的怪物已清，并且不是正在生怪的时候，执行生下一个道具
    /// </summary>
    public void CheckGenerate() {
        if (!isInGenerate && CheckMonsterPool() == 0) {
            MonsterGenerateCtrl.Instance.OverGenerate();
        }

        if (!isInGenerate && totalMosterPool.Count == 0 && totalItemPool.Count == 0) {
            isInGenerate = true;
            tempCount = 0;
            StartCoroutine(CheckNextRoad());
        }
    }

    private IEnumerator CheckNextRoad() {
        // True only in battle id 10000 after the last part's boss.
        var isEndlessBossKilled = CoreDataManager.Instance.BattleData.id == 10000 && IsLastPartBoss;

        // The next part is created only after RoadManager's transfer coroutine has finished.
        yield return StartCoroutine(RoadManager.Instance.CheckAndMoveToRoadTransfer(currObjIndex, isEndlessBossKilled));

        MonsterGenerateCtrl.Instance.CreateOnePart(currObjIndex);

    }

    /// <summary>
    /// Counts only transfer-gate items; other props are ignored.
    /// </summary>
    public int CheckItemPool() {
        int _count = 0;
        for(int i = 0; i < totalItemPool.Count; i++) {
            if (totalItemPool[i].itemInfo.itemType == PropType.TransferGate) {
                _count++;
            }
        }
        return _count;
    }

    /// <summary>
    /// 检查怪物池中怪物数量
    /// </summary>
    public int CheckMonsterPool() {
        int _count = 0;
        for (int i = 0; i < totalMosterPool.Count; i++) {
            if (!totalMosterPool[i].monsterInfo.isSpecialMonster) {
                _count++;
            }
        }
        return _count;
    }

    /// <summary>
    /// 按弯道id创建弯道，按QTE id创建QTE道路，创建弯道道路，创建弯道触发器和弯道特殊道具
    /// </summary>
    void CreateCurveRoad(int _curveRoad, int _qte) {
        string _resource = CoreStaticDataManager.instance.GetResourceById(_curveRoad).str_ResourceName;
        string _resourceQTE = CoreStaticDataManager.instance.GetResourceById(_qte).str_ResourceName;
        pathData = PoolManager.Pools["CurveRoadPool"].Spawn(_resource).gameObject.GetComponent<PathDatas>();
        pathData.transform.parent = CurveRoadParent;
        pathData.transform.localPosition = new Vector3(0, 0, 0);
        pathData.SpawnTrigger(CoreStaticDataManager.instance.GetQTEDataByID(1001).qteTrigger_Data);
        pathData.SpawnProp(CoreStaticDataManager.instance.GetQTEPropDataByID(1001).qteTrigger_Data);
        GameManager.instance.cornerData = pathData;
    }

    /// <summary>
    /// 弯道道路存在时，移除弯道道路出游戏世界对象树
    /// </summary>
    public void OutCurveRoad() {
        // Returns early when no curve road has been spawned yet.
        if (pathData == null || pathData.gameObject == null) 
            return;
        if (PoolManager.Pools["CurveRoadPool"].IsSpawned(pathData.gameObject.transform)) {
            PoolManager.Pools["CurveRoadPool"].Despawn(pathData.gameObject.transform);
        }
    }

    /// <summary>
    /// 把boss对象池中的怪物显示在游戏世界中
    /// </summary>
    public void ShowObj() {
        for (int i = 0; i < hideMonsterPool.Count; i++) {
            hideMonsterPool[i].gameObject.SetActive(true);
        }
        for (int i = 0; i < hideItemPool.Count; i++) {
            hideItemPool[i].gameObject.SetActive(true);
        }
        hideMonsterPool.Clear();
        hideItemPool.Clear();
    }

    /// <summary>
    /// 按参数设置的偏移量计算坐标位置
    /// </summary>
    public Vector3 GetObjPos(Vector3 _starPos, float _delX, float _delY, Vector3 _rotation) {
        return _starPos + PosOffset(_delX, _delY, _rotation);
    }

    //默认怪出生都在z == 1的情况下所得出的家乡庄标
    /// <summary>
    /// 按怪物方向设置怪物坐标偏移量
    /// </summary>
    Vector3 PosOffset(float _delX, float _delY, Vector3 _dic) {
        float _tempX = 0;
        float _tempZ = 0;
        if (_dic.x == 0) {
            _tempX = _tempX + _dic.z * _delX;
            _tempZ = _tempZ + _dic.z * _delY;
        } else {
            _tempX = _tempX + _dic.x * _delY;
            _tempZ = _tempZ + _dic.x * _delX;
        }
        return new Vector3(_tempX, 0, _tempZ);
    }

    /// <summary>
    /// 用于将RaodCtrl中的坐标转为整型
    /// </summary>
    public uint GetObjSingleRoadIndex(Vector3 _pos, Vector3 _roadDic, Vector3 _roadStartPos) {
        uint _indexX;
        uint _indexZ;
        Vector3 _nowOrign;
        uint _index = 0;
        //记录怪物相对该轮次左下角662方向的怪物数
        if (_roadDic.x != 0) {
            _nowOrign = new Vector3(_roadStartPos.x + _roadDic.x * X_START_OFFSET, 0, _roadStartPos.z + _roadDic.x * Z_START_OFFSET);
            _indexZ = (uint)(_roadDic.x * (_pos.z - _nowOrign.z));
            _indexX = (uint)(_roadDic.x * (_pos.x - _nowOrign.x));
            _index = _indexX * 7 + _indexZ;
        } else {
            _nowOrign = new Vector3(_roadStartPos.x + _roadDic.z * X_START_OFFSET, 0, _roadStartPos.z + _roadDic.z * Z_START_OFFSET);
            _indexX = (uint)(_roadDic.z * (_pos.x - _nowOrign.x));
            _indexZ = (uint)(_roadDic.z * (_pos.z - _nowOrign.z));
            _index = _indexZ * 7 + _indexX;
        }
        return _index;
    }

    /// <summary>
    /// 按地面格子index计算怪物坐标
    /// </summary>
    public Vector3 GetObjPos(uint m_index, uint m_roadIndex) {
        float _x = X_START_OFFSET + 1 * (m_index % 7);
        float _y;
        float _z;
        _z = Z_START_OFFSET + 1 * (int)(m_index / 7.0f) + m_roadIndex * 10 * 10;
        _y = 0;
        return new Vector3(_x, _y, _z);
    }

    /// <summary>
    /// 按地面格子index计算怪物坐标
    /// </summary>
    public Vector3 GetObjPos(uint m_index) {
        float _x = X_START_OFFSET + 1 * (m_index % 7);
        float _y;
        float _z;
        _z = Z_START_OFFSET + 1 * (m_index / 7);
        _y = 0;
        return new Vector3(_x, _y, _z);
    }

    /// <summary>
    /// 按地面格子坐标计算怪物index
    /// </summary>
    public uint GetObjIndex(Vector3 m_pos) {
        //-3.5  1
        int m_index;
        if (m_pos.x >= 0f) {
            m_index = (int)(m_pos.x - X_START_OFFSET) + (int)(m_pos.z - Z_START_OFFSET) * 7;
        } else if (m_pos.x - (int)m_pos.x< 0f) {
            m_index = (int)(m_pos.x - X_START_OFFSET) + (int)(m_pos.z - Z_START_OFFSET) * 7;
        } else {
            m_index = (int)(m_pos.x - X_START_OFFSET) + (int)(m_pos.z - Z_START_OFFSET) * 7;
        }
        return (uint)m_index;
    }

    /// <summary>
    /// 判断目标obj是否在预警范围内
    /// </summary>
    public bool IsInAlertRange(ObjectBase obj, int Length) {
        int LeftRight = (int)GetObjIndex(GameManager.instance.playerParent.position) / 7;//行
        int objLeft = (int)obj.localIndex / 7;  //当前怪物行
        if (objLeft - LeftRight <= Length && objLeft - LeftRight >= 0) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Also true for objects behind the player, since any negative z difference is at most _value.
    /// </summary>
    public bool IsOverAlertRangeByPos(ObjectBase obj, float _value) {
        if(obj.thisT.position.z - GameManager.instance.playerParent.position.z <= _value) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True only when the object is strictly ahead in z and less than Length units away.
    /// </summary>
    public bool IsInAlertRangeByPos(ObjectBase obj, int Length) {
        float _length = Length * 1f;
        if(obj.thisT.position.z - GameManager.instance.playerParent.position.z < _length) {
            if (obj.thisT.position.z - GameManager.instance.playerParent.position.z > 0) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 返回怪物池中指定数量怪物的List容器
    /// </summary>
    /// <param name="range"></param>
    /// <returns></returns>
    public List<Monster> GetTheMonsterInRange(int range) {
        List<Monster> monsters = new List<Monster>();
        for (int i = 0; i < range; i++) {
            if(i == totalMosterPool.Count) {
                break;
            }
            monsters.Add(totalMosterPool[i]);
        }
        return monsters;
    }

    /// <summary>
    /// The x step is drawn from -(range+1) to range and the z step from -(range+1) to -1, so the
    /// result always lies behind in z. Only x is clamped to the grid's -3.5..2.5; z is left
    /// unclamped. Example: range 1 gives an x step of -2..1 and a z step of -2..-1.
    /// </summary>
    public Vector3 ReturnRandowPos(ObjectBase objBase, int range) {
        Vector3 _vector = objBase.thisT.position;
        int _rangeNum = UnityEngine.Random.Range(-(range + 1), (range + 1));
        int _backRangeNum = UnityEngine.Random.Range(-(range + 1), 0);
        float _x;
        float _y = _vector.y;
        float _z;
        _x = _vector.x + _rangeNum * 1;
        _z = _vector.z + _backRangeNum * 1;
        if (_x < X_START_OFFSET) {
            _x = X_START_OFFSET;
        }

        if (_x > X_START_OFFSET + 7 - 1) {
            _x = X_START_OFFSET + 7 - 1;
        }

        return new Vector3(_x, _y, _z);
    }

    public Vector3 ReturnBossRandowPos(ObjectBase objBase) {
        Vector3 _vector = objBase.thisT.position;
        // Float Random.Range, so the x is any value in -3.5..2.5 and is not snapped to a cell
        // column.
        float _rangeNum = UnityEngine.Random.Range(X_START_OFFSET, X_START_OFFSET + 7 - 1);
        float _x;
        float _y = _vector.y;
        _x = _rangeNum;
        float _z = _vector.z;
        return new Vector3(_x, _y, _z);
    }

    /// <summary>
    /// 按宽高设置并返回范围index
    /// </summary>
    public List<uint> CheckRange(ObjectBase objBase, int width, int height, bool isForward) {
        uint nowIndex = objBase.localIndex;
        uint max, min;
        List<uint> indexs = new List<uint>();
        max = nowIndex + (uint)(height / width);
        min = nowIndex >= (uint)(height / width) ? nowIndex - (uint)(height / width) : 0;
        if ((height / width) - (uint)(height / width) > 0) {
            min++;
        }

        uint diffAr = nowIndex / 7;

        // nowIndex itself lies in row diffAr, so this search and the one below always find a
        // match.
        for (uint i = max; i >= nowIndex; i--) {
            if (i / 7 == diffAr) {
                max = i;
                break;
            }
        }

        for (uint i = min; i <= nowIndex; i++) {
            if (i / 7 == diffAr) {
                min = i;
                break;
            }
        }
        for (uint i = min; i <= max; i++) {
            for (uint j = 0; j < height; j++) {
                if (isForward) {
                    uint _a = i + 7 * j;
                    indexs.Add(_a);
                } else {
                    uint _b = i - 7 * j;
                    indexs.Add(_b);
                }
            }
        }
        return indexs;
    }

    /// <summary>
    /// Builds the same index set as CheckRange and returns the world position of one index picked
    /// at random.
    /// </summary>
    public Vector3 GetRandomPos(ObjectBase objBase, int width, int height, bool isForward) {
        uint nowIndex = objBase.localIndex;
        uint max, min;
        List<uint> indexs = new List<uint>();
        max = nowIndex + (uint)(height / width);
        min = nowIndex >= (uint)(height / width) ? nowIndex - (uint)(height / width) : 0;
        if ((height / width) - (uint)(height / width) > 0) {
            min++;
        }

        uint diffAr = nowIndex / 7;

        for (uint i = max; i >= nowIndex; i--) {
            if (i / 7 == diffAr) {
                max = i;
                break;
            }
        }

        for (uint i = min; i <= nowIndex; i++) {
            if (i / 7 == diffAr) {
                min = i;
                break;
            }
        }
        for (uint i = min; i <= max; i++) {
            for (uint j = 0; j < height; j++) {
                if (isForward) {
                    uint _a = i + 7 * j;
                    indexs.Add(_a);
                } else {
                    uint _b = i - 7 * j;
                    indexs.Add(_b);
                }
            }
        }
        return GetObjPos(indexs[UnityEngine.Random.Range(0, indexs.Count)]);
    }

    List<int> gradList = new List<int>();
    /// <summary>
    /// Fills gradList with the seven column numbers 0..6.
    /// </summary>
    void InitGradList() {
        gradList.Clear();
        for (int i = 0; i < 7; i++) {
            gradList.Add(i);
        }
    }
    /// <summary>
    /// 获取队列中下一个怪物  ---- 我还不知道这里排序的功能点是啥~
    /// </summary>
    public List<Monster> ReturnMonsterByPos(List<Monster> _monster) {
        for (int i = 0; i < _monster.Count; i++) {
            for (int j = _monster.Count - 1; j >= 0; j--) {
                Monster _a = _monster[i];
                Monster _b = _monster[j];
                if (_b.localIndex < _a.localIndex) {
                    _monster[i] = _b;
                    _monster[j] = _a;
                }
            }
        }
        return _monster;
    }

    List<float> floatList = new List<float>();
    /// <summary>
    /// Returns the x coordinate of each cell index. floatList is reused, so the next call
    /// overwrites the list a caller holds. Empty input gives an empty list.
    /// </summary>
    List<float> getSafePos(List<int> _list) {
        floatList.Clear();
        if (_list.Count == 0) {
            return floatList;
        }
        for (int i = 0; i < _list.Count; i++) {
            floatList.Add(GetObjPos((uint)_list[i]).x);
        }
        return floatList;
    }

    /// <summary>
    /// Moves _obj along an arc by slerping its start and end relative to a center one unit in -x
    /// from their midpoint, one step per frame. Vector3.Slerp clamps t to 1, so the last frame
    /// lands on _toPos even when mTime overshoots. The callback runs once, after the move ends.
    /// </summary>
    public IEnumerator UIGameobjectCurveMove(GameObject _obj, Vector3 _toPos, float _time, Action _onComplete) {
        float mTime = 0;
        Vector3 center = Vector3.zero;
        Vector3 riseRelCenter = Vector3.zero; ;
        Vector3 setRelCenter = Vector3.zero;
        Vector3 fromPos = _obj.transform.position;

        while (mTime < _time) {
            mTime += Time.deltaTime;
            center = (fromPos + _toPos) * 0.5f;
            center -= new Vector3(1, 0, 0);
            riseRelCenter = fromPos - center;
            setRelCenter = _toPos - center;
            _obj.transform.position = Vector3.Slerp(riseRelCenter, setRelCenter, mTime / _time);
            _obj.transform.position += center;
            yield return 0;
        }
        if (_onComplete != null) {
            _onComplete();
        }
    }

    /// <summary>
    /// Same arc motion, but the center is two units below the midpoint, so the path bulges upward;
    /// there is no completion callback.
    /// </summary>
    public IEnumerator GameobjectCurveMove(GameObject _obj, Vector3 _toPos, float _time) {
        float mTime = 0;
        Vector3 center = Vector3.zero;
        Vector3 riseRelCenter = Vector3.zero; ;
        Vector3 setRelCenter = Vector3.zero;
        Vector3 fromPos = _obj.transform.position;

        while (mTime < _time) {
            mTime += Time.deltaTime;
            center = (fromPos + _toPos) * 0.5f;
            center -= new Vector3(0, 2, 0);
            riseRelCenter = fromPos - center;
            setRelCenter = _toPos - center;
            _obj.transform.position = Vector3.Slerp(riseRelCenter, setRelCenter, mTime / _time);
            _obj.transform.position += center;
            yield return 0;
        }
    }
    /// <summary>
    /// Collects cells near _coreIndex within columns _minIndex % 7 to _minIndex % 7 + _range. It
    /// leaves out the core cell and negative indices, and returns them in random order. Example:
    /// core 10, range 1 gives _minIndex 2 and _maxIndex 13, so only columns 2..3 qualify: 2, 3 and
    /// 9.
    /// </summary>
    public List<uint> ReturnRangeIndex(uint _coreIndex, uint _range) {
        List<uint> _tempChoice = new List<uint>();
        List<uint> _indexs = new List<uint>();

        int _minIndex = (int)_coreIndex - (int)_range * 7 - (int)_range;
        if ((int)(_coreIndex % 7) + 1 - (int)_range <= 0) {
            _minIndex = (int)(_coreIndex - _coreIndex % 7);
        }

        int _maxIndex = (int)_coreIndex + (int)_range * 7 + (int)_range;
        if (_maxIndex > 7) {
            _maxIndex = (int)(_coreIndex / 7 + _range) * 7 - 1;
        }

        for (int i = _minIndex; i <= _maxIndex; i++) {
            if (i % 7 >= _minIndex % 7 && i % 7 <= _minIndex % 7 + _range && i != _coreIndex && i >= 0) {
                _tempChoice.Add((uint)i);
            }
        }

        // Draws a random remaining candidate and removes it each step, for the original count,
        // giving a permutation without repeats.
        for (uint i = 0, _count = (uint)_tempChoice.Count; i < _count; i++) {
            int _rangeId = UnityEngine.Random.Range(0, _tempChoice.Count);
            _indexs.Add(_tempChoice[_rangeId]);
            _tempChoice.RemoveAt(_rangeId);
        }

        return _indexs;
    }
}
