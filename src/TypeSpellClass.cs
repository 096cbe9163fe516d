/*
 * The first seven spell kinds follow the flag order SceneStats.Update uses to index usingSpells.
 */
using UnityEngine;

public class TypeSpellClass : MonoBehaviour
{
    public enum TypeSpell
    {
        advertisingAward,
        SpellAutoclicking,
        SpellIncreaseDPS,
        SpellIncreasedChanceCriticalStrike,
        SpellAdditionalGold,
        SpellCoinsPerClick,
        SpellIncreaseDPC,
        SpellRestart
    }
}
