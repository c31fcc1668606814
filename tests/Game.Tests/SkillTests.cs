/*
 * Runs SkillManager and Role combat rules on a hero and a monster built from the static tables.
 * Each test calls Hero() first to get a loaded scene, a fresh NormalGame as GameManager.gameBase
 * and one registered hero of role 10101. A test then fires a skill or a hit and advances engine
 * time with EngineHost.Run to watch cooldowns, bullets and states change.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// SkillManager's rules on the hero and the monster of the data tables, in a loaded MainScene.
/// </summary>
public class SkillTests
{
    static Role Hero()
    {
        Harness.Start();
        EngineHost.LoadScene(1);
        // Roles are cleared and gameBase replaced before the new hero is added, so GetRole(0) and
        // the coin count see only this hero and this game.
        MainGameBase.ClearRole();
        GameManager.gameBase = new NormalGame(1);
        Role role = new Role(new RoleData(10101));
        Object.Instantiate(ResourcesManager.GetResoure<RoleCtrl>(ResourcesType.Role, "role_hero")).Init(role);
        MainGameBase.AddRole(role);
        return role;
    }

    [Fact]
    public void AutoAttackFiresBulletsAndCoolsDown()
    {
        Role role = Hero();
        SkillInfo attack = role.characterInfo.attackLevelSkills[0];
        role.lastType = CharacterType.Attack;
        SkillManager.instance.PlayerUseSkill(role, attack);
        Assert.Equal(attack.skillCD, attack.currentCD);
        // At half the cooldown the attack is still unusable.
        EngineHost.Run(attack.skillCD / 2);
        Assert.False(SkillManager.instance.CanUseSkill(role, attack));
        // The second half plus a 0.1 s margin lets the cooldown end and the bullets appear.
        EngineHost.Run(attack.skillCD / 2 + 0.1f);
        Assert.NotEmpty(Object.FindObjectsOfType<BullteCtrl>());
        Assert.Equal(CharacterType.OverBusy, role.lastType);
        Assert.True(SkillManager.instance.CanUseSkill(role, attack));
    }

    [Fact]
    public void CriticalHitMultipliesTheSkillBonus()
    {
        Role role = Hero();
        role.characterInfo._critRate = 10000;
        role.characterInfo._critlDamage = 15000;
        NumericalType type;
        StaticSkillProperty bonus = new StaticSkillProperty { e_baseValueType = SkillBaseValueType.FixedValue, n_baseValue = 100 };
        // With _critlDamage 15000 the test expects a multiplier of 1.5, in integer math: for
        // example, an attack of 200 gives (200 + 100) * 3 / 2 = 450.
        Assert.Equal((role.characterInfo._attack + 100) * 3 / 2, role.characterInfo.GetAttack(out type, bonus));
        Assert.Equal(NumericalType.Critical, type);
    }

    [Fact]
    public void CoinPickupAddsCoins()
    {
        Role role = Hero();
        SkillManager.instance.ItemUseSkill(role, new SkillInfo(70001));
        // Skill 70001 adds 10 to a fresh game's coin count.
        Assert.Equal(10u, GameManager.gameBase.coin);
    }

    [Fact]
    public void BlockingPassiveCancelsHit()
    {
        Role role = Hero();
        SkillInfo passive = new SkillInfo(90002);
        // The trigger is switched to Hit30 so that the passive acts on the hit below.
        passive.skillTiggerTypes[0] = SkillTiggerType.Hit30;
        role.characterInfo.passiveSkills.Add(passive);
        float hp = role.characterInfo._hp;
        role.Hit(12901, 500, NumericalType.Attack);
        Assert.Equal(hp, role.characterInfo._hp);
        Assert.False(role.isHit);
        Assert.Equal(CharacterType.Run, role.type);
    }

    [Fact]
    public void MonsterSkillComesBackOffCooldown()
    {
        Hero();
        Map.instance.CreateMonster(101, new Vector3(0, 0, 30));
        Monster monster = Map.instance.totalMosterPool[0];
        SkillInfo skill = monster.characterInfo.skills[0];
        monster.lastType = CharacterType.Attack;
        SkillManager.instance.MonsterUseSkill(monster, skill);
        Assert.True(skill.currentCD > 0);
        EngineHost.Run(1.1f);
        Assert.Contains(BullteManager.monsterBulltes, b => b.fromCharacter == monster);
        Assert.Equal(CharacterType.OverBusy, monster.lastType);
        Assert.True(skill.currentCD > 0);
        // After a full cooldown, currentCD ends at exactly 0.
        EngineHost.Run(skill.skillCD);
        Assert.Equal(0f, skill.currentCD);
    }
}
