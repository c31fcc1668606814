/*
 * Spawns the contents of each road part in a battle. CreateOnePart picks a generation rule. In
 * endless mode (road type 2) it comes from a round counter; otherwise it comes from the battle's
 * monster part list at the given index. It then starts two coroutines on Map. GenerateOneRoad
 * spawns each entry of the rule's main road data once, after that entry's delay.
 * GenerateSpecialMonster respawns the special road entries again and again at their intervals.
 * Map.isInGenerate stays true while a part is generating, and every finishing or stopping path
 * clears it. Timers advance only while the game is neither paused nor over.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MonsterGenerateCtrl {
	
	private static MonsterGenerateCtrl m_instance;
	
	public static MonsterGenerateCtrl Instance
	{
		get 
		{
			// Created on first access and reused afterwards.
			if(m_instance == null)
			{
				m_instance = new MonsterGenerateCtrl();
			}
			return m_instance;
		}
	}

    /// <summary>
    /// Holds only the latest part's special coroutine; each new part overwrites it.
    /// </summary>
    private IEnumerator m_ieSpecialMonster;
    /// <summary>
    /// Road coroutines build up here until OverGenerate stops and clears them all.
    /// </summary>
    private List<IEnumerator> m_ieLst = new List<IEnumerator>();
    public MonsterGenerateCtrl()
    {
    }

	public void GenerateObjs()
    {
    }

    public void CreateOnePart(uint _index)
    {
        {
            // Every early return below clears this flag again.
            Map.instance.isInGenerate = true;

            int ruleId;
			// Endless mode: the round mark goes up before the rule is chosen. With a max of 3, the
			// marks run 1, 2, 3 and then reset through initRoundMark.
			if (Map.instance.sceneRoadData.type == 2)
			{
				Map.instance.m_currRoundMark += 1;
				ruleId = Map.instance.ReturnEndlessLevelRoadId();
				if (Map.instance.m_maxRoundMark == Map.instance.m_currRoundMark)
				{
					Map.instance.initRoundMark();
				}
            }
            else
            {
                // Past the last part, the end position and ready flag are recorded and nothing
                // spawns. With 5 parts, indices 0 to 4 spawn and index 5 ends generation.
                if (_index >= CoreStaticDataManager.instance.GetBattleMonsterByID((int)Map.instance.sceneRoadData.monsterGroup).MonsterPart.Length)
                {
                    Map.instance.OverGeneratePos = GameManager.instance.playerParent.position;
                    Map.instance.isReadyOver = true;
                    Map.instance.isInGenerate = false;
                    return;
                }
                // Battle type 1 shows progress as index plus one over the total, so index 0 of 5
                // shows 1 of 5, but only while MainGameUI is open and in view.
                if (CoreDataManager.Instance.BattleData.type == 1)
                {
                    if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
                    {
                        UIManager.GetUI<MainGameUI>().BattleProgressCtrl(true, (int)_index + 1, CoreStaticDataManager.instance.GetBattleMonsterByID((int)Map.instance.sceneRoadData.monsterGroup).MonsterPart.Length);
                    }
                }
                ruleId = CoreStaticDataManager.instance.GetBattleMonsterByID((int)Map.instance.sceneRoadData.monsterGroup).MonsterPart[_index];
            }

            StaticGenerateOnePart t = CoreStaticDataManager.instance.GetGenerateOnePartByID((int)ruleId);
            // An unknown rule id starts no coroutines.
            if (t == null)
            {
                Map.instance.isInGenerate = false;
                return;
            }
            if (t.Type == eRoadType.Boss)
            {
                Map.instance.IsLastPartBoss = true;
            }
            else
            {
                Map.instance.IsLastPartBoss = false;
            }
            // Kept in a list so OverGenerate can stop the running part.
            IEnumerator ie = GenerateOneRoad(t);
            m_ieLst.Add(ie);
            Map.instance.StartCoroutine(ie);

            //--外挂怪物创建--
            m_ieSpecialMonster = GenerateSpecialMonster(t);
            Map.instance.StartCoroutine(m_ieSpecialMonster);
            Map.instance.currObjIndex++;
        }
    }

    /// <summary>
    /// Works on a copy of generateGroups and counts an entry as done by adding it to
    /// _infoHaveCreat. Each entry is handled once.
    /// </summary>
    IEnumerator GenerateOneRoad(StaticGenerateOnePart _data)
    {
        StaticRoadData MainMonsterData = CoreStaticDataManager.instance.GetRoadDataByID(_data.MonsterId);
        List<StaticGenerateInfo> _info = new List<StaticGenerateInfo>(MainMonsterData.generateGroups);
        List<StaticGenerateInfo> _infoHaveCreat = new List<StaticGenerateInfo>();
        // An empty group finishes at once and lets Map continue through CheckGenerate.
        if (_info.Count == 0)
        {
            Map.instance.isInGenerate = false;
            Map.instance.CheckGenerate();
            yield break;
        }
        // Counts only unpaused play time, so entry delays pause with the game.
        float time = 0;
        // The counts match only when every entry is done, since the Contains check below adds each
        // entry once.
        while (_info.Count > _infoHaveCreat.Count)
        {
            if (!MainGameBase.GamePause && !MainGameBase.GameOver)
            {
                time += Time.deltaTime;
                for (int i = 0; i < _info.Count; i ++)
                 {
                    if (_infoHaveCreat.Contains(_info[i]))
                    {
                        continue;
                    }
                    int objID = _info[i].n_generateObjID;
                    // Offsets are applied from the player's current position and facing at the
                    // moment of spawning.
                    Vector3 objPos = Map.instance.GetObjPos(GameManager.instance.playerParent.position, _info[i].f_delX, _info[i].f_delY, GameManager.instance.playerParent.forward);
                    // Entries above the current difficulty, and entries with object id 0, count as
                    // done without spawning.
                    if (GameManager.gameBase.DegreeofDifficulty < _info[i].u_diffcuty)
                    {
                        _infoHaveCreat.Add(_info[i]);
                        continue;
                    }
                    if (_info[i].n_generateObjID == 0) 
					{
						_infoHaveCreat.Add (_info [i]);
						continue;
					}
                    // A strict comparison: an entry with f_time 2 spawns on the first pass after
                    // more than 2 s of play time.
                    if (time > _info[i].f_time)
                    {
                        if (_info[i].e_type == GenerateObjType.Monster)
                        {
                            Map.instance.CreateMonster(objID, objPos);
                            _infoHaveCreat.Add(_info[i]);
                        }
                        else if (_info[i].e_type == GenerateObjType.Boss)
                        {
                            Map.instance.CreateMonster(objID, objPos);
                            // Boss entries also set Map.isBossExit.
                            Map.instance.isBossExit = true;
                            _infoHaveCreat.Add(_info[i]);
                        }
                        else if (_info[i].e_type == GenerateObjType.Prop)
                        {
                            Map.instance.CreateItem(objID, objPos);
                            _infoHaveCreat.Add(_info[i]);
                        }
                        else if (_info[i].e_type == GenerateObjType.SpecialMonster)
                        {
                            Map.instance.CreateSpecialMonster(objID, objPos);
                            _infoHaveCreat.Add(_info[i]);
                        }
                        else if (_info[i].e_type == GenerateObjType.None)
                        {
                            _infoHaveCreat.Add(_info[i]);
                        }
                        else
                        {
                            Debug.Log(_info[i].e_type + " type error!!!");
                        }
                    }
                }
            }
            yield return new WaitForFixedUpdate();
        }
        // Reached once every entry is done.
        Map.instance.isInGenerate = false;
        Map.instance.CheckGenerate();
    }

    /// <summary>
    /// Stops every queued road coroutine, plus the current special-monster coroutine.
    /// </summary>
    public void OverGenerate()
    {
        if(m_ieLst.Count > 0)
        {
            for (int i = 0; i < m_ieLst.Count; i++)
            {
                Map.instance.StopCoroutine(m_ieLst[i]);
            }
            m_ieLst.Clear();
        }
        if(m_ieSpecialMonster != null)
        {
            Map.instance.StopCoroutine(m_ieSpecialMonster);
            m_ieSpecialMonster = null;
        }
        // Cleared here because the stopped coroutines never reach their own clearing step.
        Map.instance.isInGenerate = false;
    }

    public void StopSpecialGenerate()
    {
        if(m_ieSpecialMonster != null)
        {
            Map.instance.StopCoroutine(m_ieSpecialMonster);
            m_ieSpecialMonster = null;
        }
    }
    
    /// <summary>
    /// Each allowed entry gets a next-fire time that starts at f_time and moves forward by f_time
    /// after each spawn. With f_time 3, it fires after 3, 6, 9 s and so on. _lst is never emptied,
    /// so this runs until stopped with StopCoroutine.
    /// </summary>
    private IEnumerator GenerateSpecialMonster(StaticGenerateOnePart _data)
    {
        StaticGenerateOnePart data = _data;
        // Sized by SpecialMonsterCount, which SpecialMonsterId must cover.
        StaticRoadData[] MainMonsterData = new StaticRoadData[_data.SpecialMonsterCount];
        int count = MainMonsterData.Length;

        if (count == 0)
        {
            yield break;
        }

        for (int i = 0; i < count; i++) 
		{
            MainMonsterData[i] = CoreStaticDataManager.instance.GetRoadDataByID(data.SpecialMonsterId[i]);
        }
        List<List<float>> _lst = new List<List<float>>();
        for (int i = 0; i < count; i ++)
        {
            List<StaticGenerateInfo> _info = new List<StaticGenerateInfo>(MainMonsterData[i].generateGroups);
            List<float> timeLst = new List<float>();
            for (int m = 0; m < _info.Count; m++)
            {
                timeLst.Add(_info[m].f_time);
            }
            _lst.Add(timeLst);
        }

        float time = 0;
        while(_lst.Count > 0)
        {
            if (!MainGameBase.GamePause && !MainGameBase.GameOver)
            {
                time += Time.deltaTime;
                for(int i = 0; i < count; i ++)
                {
                    for(int m = 0; m < _lst[i].Count; m ++)
                    {
                        // Difficulty is checked on every pass, so a blocked entry can start firing
                        // once the difficulty rises.
                        if(GameManager.gameBase.DegreeofDifficulty < MainMonsterData[i].generateGroups[m].u_diffcuty)
                        {
                            continue;
                        }
                        if(MainMonsterData[i].generateGroups[m].n_generateObjID == 0)
                        {
                            continue;
                        }
                        if(time > _lst[i][m])
                        {
                            int objID = MainMonsterData[i].generateGroups[m].n_generateObjID;
                            Vector3 objPos = Map.instance.GetObjPos(GameManager.instance.playerParent.position, MainMonsterData[i].generateGroups[m].f_delX, MainMonsterData[i].generateGroups[m].f_delY, GameManager.instance.playerParent.forward);
                            // Here Monster entries spawn through CreateSpecialMonster; None
                            // entries match no branch and never fire.
                            if (MainMonsterData[i].generateGroups[m].e_type == GenerateObjType.Monster)
                            {
                                    _lst[i][m] += MainMonsterData[i].generateGroups[m].f_time;
                                    Map.instance.CreateSpecialMonster(objID, objPos);
                            }
                            else if(MainMonsterData[i].generateGroups[m].e_type == GenerateObjType.Boss)
                            {
                                _lst[i][m] += MainMonsterData[i].generateGroups[m].f_time;
                                Map.instance.CreateMonster(objID, objPos);
                                Map.instance.isBossExit = true;
                            }
                            else if (MainMonsterData[i].generateGroups[m].e_type == GenerateObjType.Prop)
                            {
                                    _lst[i][m] += MainMonsterData[i].generateGroups[m].f_time;
                                    Map.instance.CreateItem(objID, objPos);
                            }
                            else if (MainMonsterData[i].generateGroups[m].e_type == GenerateObjType.SpecialMonster)
                            {
                                _lst[i][m] += MainMonsterData[i].generateGroups[m].f_time;
                                Map.instance.CreateSpecialMonster(objID, objPos);
                            }
                        }
                    }
                }
            }
            yield return new WaitForFixedUpdate();
        }
    }
}
