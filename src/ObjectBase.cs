/*
 * Abstract base for map objects: it holds a transform, derives its map cell index from the
 * transform's position each time that index is read, and owns a skill trigger condition created
 * with itself.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class ObjectBase
{
    public uint localIndex
    {
        get { return Map.instance.GetObjIndex(thisT.position); }
    }

    public Transform thisT;

    public SkillTiggerCondition skillCondition;

    public ObjectBase()
    {
        skillCondition = new SkillTiggerCondition(this);
    }

    public abstract class ObjectInfo
    {
        public List<SkillInfo> skills = new List<SkillInfo>();
        public List<SkillInfo> attackLevelSkills = new List<SkillInfo>();
        public List<SkillInfo> passiveSkills = new List<SkillInfo>();
    }
}
