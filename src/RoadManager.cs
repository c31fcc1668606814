/*
 * Builds the running track from pooled road prefabs. Each new road starts at the previous road's
 * end, and at most maxRoadCount roads are kept, with the oldest despawned first. currentRoadIndex
 * picks the name set in roads. CheckRoad adds a road when the player nears the newest one. On a
 * transition wave or an endless boss kill, CheckAndMoveToRoadTransfer appends a transition road.
 * MoveToChangeRoad then switches the set, runs the player there with control locked, and plays the
 * transition animations before handing control back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 地图刷新当前地图通路名字，会根据currentRoadIndex获取下个地图刷新
/// 当前
/// </summary>
public class RoadManager : MonoBehaviour
{
    public class StaticRoadData
    {
        public int baseId;
        public int nextRoadId;
        public string roadName;
        public string cameraAnim;
        public string roleAnim;
    }

    private static RoadManager _instance;
    /// <summary>
    /// Index 0 is empty; InitMapData draws only from 1 upward.
    /// </summary>
    List<string[]> roads = new List<string[]>
    {
        new string[] { },
        new string[] { "scene_city_01", "scene_city_02" },
        new string[] { "scene_city_03", "scene_city_04" },
    };

    public Transform mapParent;
    int currentRoadIndex = 1;
    public RoadCtrl lastRoad;

    public RoadCtrl[] staticRoads = new RoadCtrl[] { };
    public List<RoadCtrl> currentRoads = new List<RoadCtrl>();

    /// <summary>
    /// Spawn point used before a road is snapped to the previous road's end.
    /// </summary>
    Vector3 m_roadClonePos = new Vector3(0, 0, -100);

    public int maxRoadCount = 5;

    /// <summary>
    /// Goes up with each spawn and prefixes the name zero-padded; 7 gives "00007_scene_city_01".
    /// </summary>
    public int roadId;
    // 变形路径数据
    public StaticRoadData changeRoadData;

    public static RoadManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<RoadManager>();
            }
            return _instance;
        }
    }

    private int minSceneIndex = 1;
    private int currentChangeRoadIndex = 0;
    public StaticBattleSceneData sceneData;
    public void InitMapData(StaticBattleSceneData data)
    {
        sceneData = data;
        // A sceneId1 of 0 means a random scene. The int Random.Range excludes its upper bound,
        // giving 1..roads.Count - 1.
        currentRoadIndex = data.sceneId1;
        if (currentRoadIndex == 0)
        {
            currentRoadIndex = Random.Range(minSceneIndex, roads.Count);
        }

        // For any set other than 1, the placed static roads are hidden and three pooled roads are
        // chained from scratch.
        if (currentRoadIndex != 1)
        {
            for (int i = 0; i < staticRoads.Length; i++)
            {
                staticRoads[i].gameObject.SetActive(false);
            }
            // Cleared so the first new road stays at m_roadClonePos.
            lastRoad = null;
            for (int i = 0; i < 3; i++)
            {
                CreateRoad();
            }
        }
        else
        {
            UpdateRoad();
        }
    }

    public void UpdateRoad()
    {
        CheckRoad();
    }

    public void CreateRoad()
    {
        string roadName = GetNextRoadName();
        Transform road = PathologicalGames.PoolManager.Pools["Map"].Spawn(roadName);
        RoadCtrl r_ctrl = road.GetComponent<RoadCtrl>();
        road.position = m_roadClonePos;
        r_ctrl.gameObject.name = (roadId++).ToString("D5") + "_" + roadName;
        road.parent = mapParent;
        if (lastRoad != null)
        {
            r_ctrl.thisTransform.position = lastRoad.endPos.position;
        }
        lastRoad = r_ctrl;
        AddRoadCtrl(r_ctrl);
    }

    public void AddRoadCtrl(RoadCtrl roadCtrl)
    {
        currentRoads.Add(roadCtrl);

        // With maxRoadCount 5, adding a sixth road removes the oldest.
        if (currentRoads.Count > maxRoadCount)
        {
            RoadCtrl oldRoad = currentRoads[0];
            currentRoads.RemoveAt(0);
            DestoryRoad(oldRoad);
        }
    }

    public void CreateSceneChangeRoad(string roadName)
    {
        Transform road = PathologicalGames.PoolManager.Pools["Map"].Spawn(roadName);
        RoadCtrl r_ctrl = road.GetComponent<RoadCtrl>();
        road.position = m_roadClonePos;
        r_ctrl.gameObject.name = (roadId++).ToString("D5") + "_" + roadName;
        road.parent = mapParent;
        if (lastRoad != null)
        {
            r_ctrl.thisTransform.position = lastRoad.endPos.position;
        }
        lastRoad = r_ctrl;
        AddRoadCtrl(r_ctrl);
    }

    public void CheckRoad()
    {
        if (currentRoads.Count > 0)
        {
            Role role = GameManager.gameBase.GetRole(0);
            // Horizontal distance only; comparing against 50² = 2500 avoids a square root. Each
            // call adds at most one road.
            Vector3 dir = currentRoads[currentRoads.Count - 1].startPos.position - role.thisT.position;
            dir.y = 0;
            if (dir.sqrMagnitude < Mathf.Pow(50, 2))
            {
                CreateRoad();
            }
        }
        else
        {
            CreateRoad();
        }
    }

    public void DestoryRoad(RoadCtrl _raod)
    {
        // Despawns only if the pool still counts the road as spawned.
        if (PathologicalGames.PoolManager.Pools["Map"].IsSpawned(_raod.transform))
        {
            PathologicalGames.PoolManager.Pools["Map"].Despawn(_raod.transform);
        }
    }

    public string GetNextRoadName()
    {
        string[] names = roads[currentRoadIndex];
        // The int Random.Range excludes its upper bound, so any name in the set can be picked.
        return names[Random.Range(0, names.Length)];
    }

    /// <summary>
    /// An endless boss kill always transitions, toggling between sets 1 and 2. Otherwise only
    /// transitionWave1 or transitionWave2 transitions, to sceneId2 or sceneId3, toggling when that
    /// id is 0. Current set 2 uses the containertocity assets; any other set uses citytocontainer.
    /// </summary>
    bool CheckRoadTransfer(uint currentWave, bool endlessBossKilled)
    {
        currentWave++;//从0开始计算没有strat标志，所以+1
        // No scene data means no transition.
        if(sceneData == null)
        {
            return false;
        }
        if (endlessBossKilled)
        {
            // A current set other than 1 or 2 goes to set 1.
            int nextRoadIndex = 1;
            if (currentRoadIndex == 1)
            {
                nextRoadIndex = 2;
            }
            else if (currentRoadIndex == 2)
            {
                nextRoadIndex = 1;
            }
            if (currentRoadIndex == 2)
            {
                changeRoadData = new StaticRoadData {
                    baseId = currentRoadIndex, 
                    nextRoadId = nextRoadIndex,
                    roadName = "scene_containertocity_01",
                    cameraAnim = "cm_containertocity_01",
                    roleAnim = "containertocity_01"                    
                };
            }
            else
            {
                changeRoadData = new StaticRoadData {
                    baseId = currentRoadIndex, 
                    nextRoadId = nextRoadIndex,
                    roadName = "scene_citytocontainer_01",
                    cameraAnim = "cm_citytocontainer_01",
                    roleAnim = "citytocontainer_01"                    
                };
            }
            return true;
        }
        // After the increment, a caller wave of 2 matches a transitionWave1 of 3.
        if (currentWave == sceneData.transitionWave1)
        {
            int nextRoadIndex = sceneData.sceneId2;
            if (nextRoadIndex == 0)
            {
                if (currentRoadIndex == 1)
                {
                    nextRoadIndex = 2;
                }
                else if (currentRoadIndex == 2)
                {
                    nextRoadIndex = 1;
                }
            }
            if (currentRoadIndex == 2)
            {
                changeRoadData = new StaticRoadData
                {
                    baseId = currentRoadIndex,
                    nextRoadId = nextRoadIndex,
                    roadName = "scene_containertocity_01",
                    cameraAnim = "cm_containertocity_01",
                    roleAnim = "containertocity_01"
                };
            }
            else
            {
                changeRoadData = new StaticRoadData
                {
                    baseId = currentRoadIndex,
                    nextRoadId = nextRoadIndex,
                    roadName = "scene_citytocontainer_01",
                    cameraAnim = "cm_citytocontainer_01",
                    roleAnim = "citytocontainer_01"
                };
            }
            return true;
        }
        if (currentWave == sceneData.transitionWave2)
        {
            int nextRoadIndex = sceneData.sceneId3;
            if (nextRoadIndex == 0)
            {
                if (currentRoadIndex == 1)
                {
                    nextRoadIndex = 2;
                }
                else if (currentRoadIndex == 2)
                {
                    nextRoadIndex = 1;
                }
            }
            if (currentRoadIndex == 2)
            {
                changeRoadData = new StaticRoadData
                {
                    baseId = currentRoadIndex,
                    nextRoadId = nextRoadIndex,
                    roadName = "scene_containertocity_01",
                    cameraAnim = "cm_containertocity_01",
                    roleAnim = "containertocity_01"
                };
            }
            else
            {
                changeRoadData = new StaticRoadData
                {
                    baseId = currentRoadIndex,
                    nextRoadId = nextRoadIndex,
                    roadName = "scene_citytocontainer_01",
                    cameraAnim = "cm_citytocontainer_01",
                    roleAnim = "citytocontainer_01"
                };
            }
            return true;
        }
        return false;
    }

    public IEnumerator CheckAndMoveToRoadTransfer(uint currentWave, bool endlessBossKilled = false)
    {
        if (CheckRoadTransfer(currentWave, endlessBossKilled))
        {
            // Bullets are cleared before the transition road is appended, and the caller resumes
            // only after the move finishes.
            BullteManager.DestroyAllBullte();
            CreateSceneChangeRoad(changeRoadData.roadName);
            yield return StartCoroutine(MoveToChangeRoad());
        }
    }

    public IEnumerator MoveToChangeRoad()
    {
        // Switched first so later CreateRoad calls draw from the new set.
        currentRoadIndex = changeRoadData.nextRoadId;
        // These flags are restored in the animation callback below.
        GameManager.gameBase.CanForwardMove = false;
        GameManager.gameBase.bCanHorizontalMove = false;
        GameManager.gameBase.GetRole(0).canAttack = false;
        GameManager.gameBase.GetRole(0).isHit = true;
        
        // Target is the transition road's position at ground level.
        Vector3 targetPos = lastRoad.thisTransform.position;
        targetPos.y = 0;
        if (((RoleInfo)GameManager.gameBase.GetRole(0).characterInfo).Reinforcement_Time != null)
        {
            ((RoleInfo)GameManager.gameBase.GetRole(0).characterInfo).Reinforcement_Time.overTimer = true;
        }
        StaticRoleData roleData = ((RoleInfo)GameManager.gameBase.GetRole(0).characterInfo).roleStaticData;
        // The role enters Interlude and loops its run action during the move.
        GameManager.gameBase.GetRole(0).type =  CharacterType.Interlude;
        GameManager.gameBase.GetRole(0).animation.AnimPlay(((RoleInfo)GameManager.gameBase.GetRole(0).characterInfo).roleStaticData.runActId, 1.0f, WrapMode.Loop);
        
        // Farther than 20 units (squared 400), speed rises by 25 per second up to 100; within that
        // range it falls by 100 per second down to 15.
        float minSpeed = 15;
        float currentSpeed = minSpeed;
        float maxSpeed = 100;
        Vector3 startPos = GameManager.instance.playerParent.position;
        Vector3 dir = targetPos - GameManager.instance.playerParent.position;
        dir.y = 0;
        // One item is spawned per frame along the path. With a 100-unit distance, count is 20 and
        // items go at 4/20 through 19/20 of the way.
        float count = dir.magnitude / 5;
        int currentCount = 4;

        // Exact equality is reached because MoveTowards lands exactly on the target.
        while (targetPos != GameManager.instance.playerParent.position)
        {
            dir = GameManager.instance.playerParent.position - targetPos;

            if (dir.sqrMagnitude >= 400 && currentSpeed < maxSpeed)
            {
                currentSpeed += maxSpeed * Time.deltaTime * 0.25f;
                currentSpeed = Mathf.Clamp(currentSpeed, minSpeed, maxSpeed);
            }
            else if (dir.sqrMagnitude <= 400 && currentSpeed > minSpeed)
            {
                currentSpeed -= maxSpeed * Time.deltaTime;
                currentSpeed = Mathf.Clamp(currentSpeed, minSpeed, maxSpeed);
            }

			// The role's local offset is pulled to zero at the same speed.
			GameManager.gameBase.GetRole(0).thisT.localPosition = Vector3.MoveTowards(GameManager.gameBase.GetRole(0).thisT.localPosition, Vector3.zero, currentSpeed * Time.deltaTime);
			GameManager.instance.playerParent.position = Vector3.MoveTowards(GameManager.instance.playerParent.position, targetPos, currentSpeed * Time.deltaTime);    

            if (Map.instance != null && currentCount < count)
            {
                Map.instance.CreateItem(20002, Vector3.Lerp(startPos,targetPos,currentCount++ / count));
            }
            yield return 0;
        }
        GameManager.gameBase.GetRole(0).thisT.localPosition = Vector3.zero;
        GameManager.instance.playerParent.position = targetPos;
        string roleName =  CoreStaticDataManager.instance.GetResourceById(roleData.modId).str_ResourceName;
        GameManager.instance.mainCamera.cameraAnim.Play(changeRoadData.cameraAnim);
        bool animing = true;
        // The callback moves the role by the animated bone offset and resets the bone. It shifts
        // the player parent by the camera's horizontal offset, zeroes the camera z, and restores
        // control and the collider.
        GameManager.gameBase.GetRole(0).animation.AnimPlayOnce(roleName + "_" + changeRoadData.roleAnim, () =>
        {
            Vector3 offsetVector = GameManager.gameBase.GetRole(0).thisT.TransformDirection(GameManager.gameBase.GetRole(0).animation.boneTransform.localPosition);
            GameManager.gameBase.GetRole(0).thisT.position += offsetVector;
            GameManager.gameBase.GetRole(0).animation.boneTransform.localPosition = GameManager.gameBase.GetRole(0).animation.boneNormalPoint;

            Vector3 playerParentOffset = GameManager.instance.playerParent.TransformDirection(new Vector3(GameManager.instance.mainCamera.cameraAnimTransform.localPosition.x, 0, GameManager.instance.mainCamera.cameraAnimTransform.localPosition.z));
            GameManager.gameBase.GetRole(0).thisT.localPosition = Vector3.zero;

            Vector3 animParentOffset = GameManager.instance.mainCamera.cameraAnimTransform.localPosition;
            animParentOffset.z = 0;
            GameManager.instance.mainCamera.cameraAnimTransform.localPosition = animParentOffset;
            GameManager.instance.playerParent.position += playerParentOffset;

            GameManager.gameBase.CanForwardMove = true;
            GameManager.gameBase.bCanHorizontalMove = true;
            GameManager.gameBase.GetRole(0).canAttack = true;
            GameManager.gameBase.GetRole(0).isHit = false;
            
            //增加碰撞
            GameManager.gameBase.GetRole(0).collider.enabled = true;
            animing = false;
            GameManager.gameBase.GetRole(0).type = CharacterType.Run;
            GameManager.gameBase.GetRole(0).lastType = CharacterType.OverBusy;
        });

        // Waits for the callback so callers yielding on this coroutine resume only after the
        // transition ends.
        while(animing)
        {
            yield return 0;
        }
    }
}
