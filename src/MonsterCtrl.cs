/*
 * Runs a monster's per-frame behaviour, but only in the scene named "MainScene". On wake it either
 * builds its own Monster from MonsterId or finds an AnimationCtrl, adding one beside an Animation
 * component if none exists. Each frame, once the game has started and is neither paused nor over,
 * it removes the monster when it leaves the map's range and otherwise steps its AI. Trigger
 * callbacks pass bullets not fired by monsters to TriggerEvent.
 */
using UnityEngine.SceneManagement;
using UnityEngine;


public class MonsterCtrl : MonoBehaviour
{
    public Monster monster;

    public Transform thisTransform;

    public Transform[] skillTParents;

    public AnimationCtrl animCtrl;

    public GameObject SkinObj;

    public Vector3 OriginPos;

    public int MonsterId;

    public bool CreateSelf = false;

    void Awake()
    {
        // In any other scene Awake returns early, so thisTransform and animCtrl keep only their
        // inspector values.
        if (SceneManager.GetActiveScene().name != "MainScene")
        {
            return;
        }

        if (thisTransform == null)
        {
            thisTransform = this.transform;
        }

        // With CreateSelf set, the Monster is built here, and Update then returns before doing
        // anything for it.
        if (CreateSelf)
        {
            InitMonster(MonsterId);
        }
        else
        {
            if (animCtrl == null)
            {
                animCtrl = this.transform.GetComponentInChildren<AnimationCtrl>();

                if (animCtrl == null && this.transform.GetComponentInChildren<Animation>() != null)
                {
                    animCtrl = this.transform.GetComponentInChildren<Animation>().gameObject.AddComponent<AnimationCtrl>();
                }
            }
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (CreateSelf)
        {
            return;
        }

        if (monster == null)
        {
            return;
        }

        if (MainGameBase.GameOver)
        {
            return;
        }

        if (MainGameBase.GamePause)
        {
            return;
        }

        if (!MainGameBase.GameStart)
        {
            return;
        }

        //不在背包拍摄范围内销毁
        if (Map.instance.IsOverAlertRangeByPos(monster, -10))
        {
            // The monster is removed from Map before this controller is destroyed, and the return
            // keeps the AI from running afterwards.
            Map.instance.RemoveMonster(monster);
            Map.instance.DestoryMonster(this);
            return;
        }

        if (monster.isInMap || monster.monsterInfo.isBoss)
        {
            // OutMap monsters run their AI without UpdateType and are not affected by
            // bCloseMonsterAI.
            if (monster.type == CharacterType.OutMap)
            {
                monster.monsterAI.RunningAI();
                return;
            }

            // When bCloseMonsterAI is on, only Dead monsters keep updating.
            if (GameManager.gameBase.bCloseMonsterAI && monster.type != CharacterType.Dead)
            {
                return;
            }

            monster.UpdateType();
            monster.monsterAI.RunningAI();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        BullteCtrl bullte = other.GetComponent<BullteCtrl>();
        if (bullte == null)
        {
            return;
        }
        if (bullte.bullte.bullteFrom == BullteFrom.Monster)
        {
            return;
        }

        TriggerEvent.instance.TiggerEnter(bullte, monster);
    }

    void OnTriggerStay(Collider other)
    {
        BullteCtrl bullte = other.GetComponent<BullteCtrl>();
        if (bullte == null)
        {
            return;
        }
        // Bullets with a persist of zero get no stay events.
        if (bullte.bullte.persist == 0)
        {
            return;
        }

        TriggerEvent.instance.MonsterTiggerStayEvent(bullte.bullte, monster);
    }

    //通过怪物ID初始化怪物
    public void InitMonster(int _monsterID)
    {
        monster = new Monster(_monsterID,this);
    }
}
