/*
 * A static class whose only member is the nested TypeSkill enum, with explicit integer values from
 * zero to eight.
 */
using UnityEngine;

public static  class TypeSkillClass 
{
    public enum TypeSkill
    {
        IncreaseHeroDPS = 0,
        IncreaseAllHeroesDPS = 1,
        BossTimer = 2,
        AllDamage = 3,
        ClickDamage = 4,
        CriticalDamage = 5,
        GoldGain = 6,
        AttackSpeed = 7,
        DamageFromDPSMultiplier = 8
    }
}
