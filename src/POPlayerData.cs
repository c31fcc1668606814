/*
 * Holds one player's saved account state: currencies, power, items, roles, tasks, sign-in, buffs,
 * daily counters and per-scene stars. The named constructor builds a fresh account, while the
 * parameterless one only resets the shared POPlayerSetting flags, so the first later assignment to
 * coins, energyCan and money seeds tracking instead of counting as a change. After that, the
 * setters compare each new value with the old one, adding spending to dailyData or reporting gains
 * to the task manager, and coins and energyCan keep a random-offset copy in POPlayerSetting that
 * their getters use to cap the stored field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PersistenceData;
using UnityEngine;
using ServerSimulation;

public class POPlayerData
{

    private int _id;
    private string _name;
    private string _nickName;
    private int _energyCan;
    private int _coins;
    public int _money;
    private int _vipLevel;
    /// <summary>
    /// -1 marks power as never set, so the first assignment skips the recoveryTime adjustment in
    /// the setter.
    /// </summary>
    private int _power = -1;
    private int _maxPower;
    private string _outTime;
    private string _recoveryTime;

    /// <summary>
    /// 31 counters indexed by DailyDataKeyConstant values; the money and energyCan setters add
    /// amounts here.
    /// </summary>
    private int[] _dailyData = new int[31];
    private PersistenceData.Buff _randomBuff;
    private string _lastdailyDate = "2000-1-1 00:00:00";

    private List<ItemBack> _items;
    private List<PersistenceData.Buff> _buffs;
    private List<RoleBack> _roles;
    private List<POTaskData> _taskDatas;
    private List<int> _buffList;

    private int[] _persistenCeData = new int[31];

    public PersistenceData.SignIn signIn;

    private int _lastHighScore;

    public string monthCardDate = "2000-1-1 00:00:00";//account month card
    public int monthCardLeftDays = 0;//account month card

    public List<PersistenceData.SceneStar> starGet = new List<PersistenceData.SceneStar>();
    public int totalStar = 0;
    public int starRewardGet = 0;
    public RewardCard[] cardTemp = new RewardCard[6];
    public RewardCard[] cardList = new RewardCard[6];
    public int battleScene = 1;
    public int[] scene = new int[50];
    public int firstLogin;
    public int rookie = 1;

    /// <summary>
    /// Builds a new account: full power, four starting items with count 0, one level-1 role with id
    /// 1, empty tasks and buffs, and 50 scene star entries numbered 1 to 50.
    /// </summary>
    public POPlayerData(string name)
    {
        //玩家账户基本信息
        this.id = 1;
        this.name = name;
        this.nickName = "小玩家";
        // These go through the property setters, so while the POPlayerSetting flags are still
        // false they only seed tracking and record no spending or gain.
        this.energyCan = 0;
        this.coins = 0;
        this.money = 0;
        this.maxPower = ServerSetting.MAX_LEVEL;
        // maxPower must be set first; _power is still -1 here, so this assignment leaves
        // recoveryTime alone.
        this.power = maxPower;
        recoveryTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        outTime = recoveryTime;
        items = new List<ItemBack>();
        items.Add(new ItemBack()
        {
            itemId = 10001,
            number = 0
        });
        items.Add(new ItemBack()
        {
            itemId = 10002,
            number = 0
        });
        items.Add(new ItemBack()
        {
            itemId = 10003,
            number = 0
        });
        items.Add(new ItemBack()
        {
            itemId = 10004,
            number = 0
        });
        //角色架子
        roles = new List<RoleBack>();
        roles.Add(new RoleBack() { id = 1, roleId = 10101, level = 1, star = 1 });

        //任务库
        taskDatas = new List<POTaskData>();
        //签到库
        this.SignIn = new PersistenceData.SignIn()
        {
            LastSign = "2000-12-12 12:12:12",
            Round = 0,
            TotalSign = 0,
            VIPSigned = 0,
            VIPSignAdd = 0
        };

        _randomBuff = new PersistenceData.Buff();

        _buffs = new List<PersistenceData.Buff>();

        firstLogin = 1;

        battleScene = 0;
        for (int i = 1; i <= 50; i++)
        {
            starGet.Add(new PersistenceData.SceneStar(i, 0));
        }
        rookie = 1;
        battleScene = 1;
    }

    /// <summary>
    /// Leaves every field at its default and clears the shared flags and offsets, so the next
    /// coins, energyCan and money assignments count as first values; the fields are static, so
    /// every other POPlayerData sees the reset too.
    /// </summary>
    public POPlayerData()
    {
        POPlayerSetting.initCoins = false;
        POPlayerSetting.initEnergyCan = false;
        POPlayerSetting.initMoney = false;
        POPlayerSetting.randomCoins = -1;
        POPlayerSetting.randomEnergyCan = -1;
        Debug.Log("Reset init Data");
    }


    /// <summary>
    /// Writes the backing fields directly, bypassing the setters, so no task update, spending count
    /// or offset copy happens; the getters may then cap these values to the POPlayerSetting copy.
    /// </summary>
    public void TestFake(int _fCoins, int _fEnergyCan)
    {
        _coins = _fCoins;
        _energyCan = _fEnergyCan;
    }


    /// <summary>
    /// Gets the last high score.
    /// During play measure this score changed or not
    /// </summary>
    /// <value>The last high score.</value>
    public int LastHighScore
    {
        get { return _lastHighScore; }
        set {
            // Only raises the score: assigning 120 and then 90 leaves 120.
            if (_lastHighScore < value)
            {
                _lastHighScore = value;
            }
            
        }
    }

    public List<int> buffList
    {
        get { return _buffList; }
        set { _buffList = value; }
    }


    //------------------------------------------

    public int money
    {
        get { return _money; }
        set
        {
            // The first assignment only sets the flag. After that an increase adds to the
            // RMB_SPEND_REWARD counter, e.g. 30 to 50 adds 20, while a decrease records nothing.
            if (POPlayerSetting.initMoney)
            {
                int add = value - _money;
                if (add > 0)
                {
                    dailyData[DailyDataKeyConstant.RMB_SPEND_REWARD] += Mathf.Abs(add);
                }
            }
            else
            {
                POPlayerSetting.initMoney = true;
            }
            _money = value;
        }
    }

    public int id
    {
        get { return _id; }
        set { _id = value; }
    }

    public string name
    {
        get { return _name; }
        set { _name = value; }
    }

    public string nickName
    {
        get { return _nickName; }
        set { _nickName = value; }
    }

    public int energyCan
    {
        get {
            // When an offset copy exists and differs, the smaller value wins, e.g. a field of 500
            // with a recovered 300 returns 300 and stores it.
            if (POPlayerSetting.randomEnergyCan != -1 && _energyCan != POPlayerSetting.RealEnergyCan)
            {
                _energyCan = _energyCan < POPlayerSetting.RealEnergyCan ? _energyCan : POPlayerSetting.RealEnergyCan;
            }
            
            
            return _energyCan;
        }
        set {
            if (POPlayerSetting.initEnergyCan)
            {
                // Applies the same cap as the getter before the difference is taken, so the change
                // is measured from the capped value.
                if (POPlayerSetting.randomEnergyCan != -1 && _energyCan != POPlayerSetting.RealEnergyCan)
                {
                    _energyCan = _energyCan < POPlayerSetting.RealEnergyCan ? _energyCan : POPlayerSetting.RealEnergyCan;
                }

                int add = value - _energyCan;

                // Decreases add to EC_SPEND_REWARD; increases are reported to the task manager
                // with the player id.
                if (add < 0)
                {
                    dailyData[DailyDataKeyConstant.EC_SPEND_REWARD] += Mathf.Abs(add);
                }
                else if(add >0)
                {
                    ParkourManager.getTaskManager().updateTaskGetShopCoins(_id,add);
                }
            }
            else
            {
                // The first assignment draws the random offset and stores the offset copy instead
                // of counting a change.
                POPlayerSetting.initEnergyCan = true;
                POPlayerSetting.randomEnergyCan = UnityEngine.Random.Range(10000, int.MaxValue);
                POPlayerSetting.SetFakeEnergyCan(value);
            }

           

            _energyCan = value;

            // The copy is refreshed after every assignment so RealEnergyCan matches the new field.
            POPlayerSetting.SetFakeEnergyCan(_energyCan);
        }
    }

    public int coins
    {
        get { 

            if (POPlayerSetting.randomCoins !=-1 && _coins != POPlayerSetting.RealCoins)
            {
                _coins = _coins < POPlayerSetting.RealCoins ? _coins : POPlayerSetting.RealCoins;
            }
            
            return _coins; }
        set {

            // Follows the energyCan pattern, except that only gains are reported and nothing is
            // added to dailyData.
            if (POPlayerSetting.initCoins)
            {
                if (POPlayerSetting.randomCoins != -1 && _coins != POPlayerSetting.RealCoins)
                {
                    _coins = _coins < POPlayerSetting.RealCoins ? _coins : POPlayerSetting.RealCoins;
                }
                int add = value - _coins;

                if (add > 0)
                {
                    ParkourManager.getTaskManager().updateTaskGetGameCoins(_id, add);
                }
            }
            else
            {
                POPlayerSetting.randomCoins = UnityEngine.Random.Range(10000, int.MaxValue);
                POPlayerSetting.SetFakeCoins(value);
                POPlayerSetting.initCoins = true;
            }

            _coins = value;

            POPlayerSetting.SetFakeCoins(_coins);
        }
    }

    public int power
    {
        get { return _power; }
        set
        {
            // Skipped on the first assignment. Otherwise result is 180 minus the value
            // getNextRecoveryPowerTime returns, held to 0..180, and recoveryTime becomes now minus
            // that many seconds; e.g. a return of 60 gives 120, so recoveryTime is set two minutes
            // back. If parsing or the call throws, result stays 0 and recoveryTime becomes now.
            if (_power != -1)
            {
                int result = 0;
                try
                {
                    result = Mathf.Clamp(180 - ParkourManager.getPlayerManager().getNextRecoveryPowerTime(_power, maxPower, System.DateTime.Parse(recoveryTime)), 0, 180);
                }
                catch
                {
                }
                recoveryTime = System.DateTime.Now.AddSeconds(-result).ToString("yyyy-MM-dd HH:mm:ss");
            }
            _power = value;
        }
    }

    public int maxPower
    {
        get { return _maxPower; }
        set { _maxPower = value; }
    }

    public string outTime
    {
        get { return _outTime; }
        set { _outTime = value; }
    }

    public string recoveryTime
    {
        get { return _recoveryTime; }
        set { _recoveryTime = value; }
    }

    public List<ItemBack> items
    {
        get { return _items; }
        set { _items = value; }
    }



    public List<RoleBack> roles
    {
        get { return _roles; }
        set { _roles = value; }
    }

    public List<POTaskData> taskDatas
    {
        get { return _taskDatas; }
        set { _taskDatas = value; }
    }

    public int vipLevel
    {
        get { return _vipLevel; }
        set { _vipLevel = value; }
    }

    public PersistenceData.SignIn SignIn
    {
        get { return signIn; }
        set { signIn = value; }
    }


    public int[] dailyData
    {
        get { return _dailyData; }
        set { _dailyData = value;}
    }

    public int[] persistenceData
    {
        get { return _persistenCeData; }
        set { _persistenCeData = value; }
    }

    public string lastDailyDate
    {
        get { return _lastdailyDate; }
        set { _lastdailyDate = value; }
    }

    public PersistenceData.Buff RandomBuff
    {
        get { return _randomBuff; }
        set { _randomBuff = value; }
    }

    public List<PersistenceData.Buff> Buffs
    {
        get { return _buffs; }
        set { _buffs = value; }
    }

    /// <summary>
    /// Pads starGet to 50 entries, numbering the new ones after the current count, so 40 entries
    /// gain numbers 41 to 50; a list with more entries is left as it is. A scene array of another
    /// length is copied into a new 50-slot array.
    /// </summary>
    public void MaxLevelUpdate()
    {
        int count = starGet.Count;

        if (count != 50)
        {
            int left = 50 - count;
            for (int i = 1; i <= left; i++)
            {
                starGet.Add(new PersistenceData.SceneStar(count + i, 0));
            }
        }


        if (scene.Length != 50)
        {
            int[] temp = new int[50];
            Array.Copy(scene, temp, scene.Length);
            scene = temp;
        }
    }


    /// <summary>
    /// 通过角色存档的id
    /// </summary>
    /// <param name="id">角色存档id</param>
    /// <returns></returns>
    public RoleBack getRole(int id)
    {
        RoleBack roleBack = null;
        // Role ids are 1-based list positions, so id 1 returns the first role, and out-of-range
        // ids return null. This relies on ids matching list order, as with the constructor's role
        // id 1 at index 0.
        if (id > 0 && id <= _roles.Count)
        {
            roleBack = _roles[id - 1];
        }
        return roleBack;
    }

}
