// The static data: every table under Assets/Resources loads through CoreStaticDataManager, each kind of table
// answers a lookup with what its file holds, and FieldParser reports a bad row as it always has.
using System;
using System.IO;
using System.Text;
using Xunit;

public class StaticDataTests
{
    static CoreStaticDataManager Load()
    {
        Harness.Start();
        return CoreStaticDataManager.instance;
    }

    [Fact]
    public void EveryTableLoadsAndAnswersLookups()
    {
        CoreStaticDataManager data = Load();
        // comma tables, keyed by int, uint and ushort
        Assert.Equal(10302, data.GetRoleByID(10301).nextStar_RoleId);
        Assert.Equal("role_hero", data.GetResourceById(data.GetRoleByID(10101).modId).str_ResourceName);
        Assert.Equal("购买成功", data.GetErrorTextById(10001));
        // tab tables, read by position
        Assert.Equal(10001f, data.GetSkillInfoByID(90001).skillBasePropertys[1].n_parameter6);
        Assert.Equal(GenerateObjType.Prop, data.GetRoadDataByID(1).generateGroups[2].e_type);
        Assert.Equal(eChatType.Role, data.m_dicStaticChatData[22].ChatPart[0].ChatType);
        // the lists split out while loading
        Assert.Equal(10000, data.m_dicStaticEndlessBattleData[0].id);
        Assert.Equal(4, data.m_dicStaticNormalBattleData.Count);
        Assert.Equal(201, data.m_lstStaticNoviceRewardData[0].id);
        Assert.Equal(7, data.m_dicStaticSignInData[1].Count);
        Assert.Equal(eRoadType.Empty, data.m_StaticRoadData_Empty.Type);
        Assert.Equal("初出茅庐", data.m_dicStaticAchievementData[2].taskName);
    }

    [Fact]
    public void RepeatedKeyIsLoggedAndTheFirstRowKept()
    {
        StringWriter log = new StringWriter();
        TextWriter stderr = Console.Error;
        Console.SetError(log);
        try
        {
            var rows = EVNELOR.FieldParser.Parse<int, StaticRoleStoreData>(Encoding.UTF8.GetBytes("id,roleId\n1,10101\n1,10301\n"));
            Assert.Equal(10101, rows[1].roleId);
            Assert.Contains("Have key : 1", log.ToString());
            // an empty number cell leaves the field at 0
            Assert.Equal(0, EVNELOR.FieldParser.Parse<int, StaticRoleStoreData>(Encoding.UTF8.GetBytes("id,roleId\n2,\n"))[2].roleId);
        }
        finally
        {
            Console.SetError(stderr);
        }
    }
}
