/*
 * Overrides collision rules for one character variant built on LogicCollision. A sword attack
 * aimed downward becomes a double strike: part of the weapon is spent, and the enemy is then hit
 * twice through the inherited CardGotAttackedFromDistance, while other directions use the base
 * sword clash. Poison bottle traps are destroyed outright, and every other trap goes to the base
 * trap handling.
 */
using UnityEngine;
using System.Linq;

public class AssassinsLogicCollision : LogicCollision
{
    /// <summary>
    /// Only DOWN is special-cased, and the delay argument is not passed on to the double attack.
    /// </summary>
    public override void ClashWithEnemyWithSword(CardData characterCard, CardData otherCard, float delay, LevelControl.Direction directionInWhichCharacterAttacked)
    {
        if (directionInWhichCharacterAttacked != LevelControl.Direction.DOWN)
        {
            base.ClashWithEnemyWithSword(characterCard, otherCard, delay, directionInWhichCharacterAttacked);
        }
        else
        {
            DoubleAttackFromAbove(characterCard, otherCard, directionInWhichCharacterAttacked);
        }
    }

    void DoubleAttackFromAbove(CardData characterCard, CardData otherCard, LevelControl.Direction directionInWhichCharacterAttacked)
    {
        // The strike value is twice the weapon value, capped at the enemy's health. Example:
        // weapon 3 against an enemy with 4 health gives attackValue 4.
        int attackValue = Mathf.Min(2 * characterCard.mainWeaponAttackValue, otherCard.health);

        // The weapon loses half of attackValue, truncated, but at least 1. Continuing the example,
        // 4 / 2 = 2, so the weapon drops from 3 to 1. With weapon 1 and enemy health 1,
        // attackValue is 1, half truncates to 0, it is raised to 1, and the weapon drops to 0.
        characterCard.mainWeaponAttackValue = characterCard.mainWeaponAttackValue - Mathf.Max(1, (int)((float)attackValue / 2));
        graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.ATTACK_TEXT_DECREASE));

        // A MOUTH_CORROSION enemy breaks the weapon whatever value is left; otherwise it breaks
        // only at 0 or below.
        if (characterCard.mainWeaponAttackValue <= 0 || otherCard.cardSubType == CARDS.CardSubType.MOUTH_CORROSION)
        {
            if (otherCard.cardSubType == CARDS.CardSubType.MOUTH_CORROSION)
            {
                SingletonMono<Sound>.Instance.PlayAcidSound(0.3f);
            }

            characterCard.mainWeaponAttackValue = 0;

            graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.CHARACTER_USED_WEAPON_AND_IT_BROKE));


        }
        else
        {
            graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.CHARACTER_USED_WEAPON_AND_IT_REMAINED));
        }

        // The hits use the precomputed attackValue, not the reduced weapon value, so spending the
        // weapon above does not weaken this strike.
        HitEnemyWithSwordTwice(characterCard, otherCard, 0f, attackValue, directionInWhichCharacterAttacked);
    }

    /// <summary>
    /// The direction passed to the hits comes from the helper below. The direction passed in is
    /// used only to orient the blood-sucking animation.
    /// </summary>
    public void HitEnemyWithSwordTwice(CardData characterCard, CardData otherCard, float delay, int attackValue, LevelControl.Direction directionInWhichCharacterAttacked)
    {
        if (characterCard.weaponSubTypeInPosession == CARDS.CardSubType.SWORD_VAMPIRE)
        {
            // The vampire sword heals up to 2, capped at maxHealth: health 9 of max 10 gains 1.
            // This heal happens before either hit is resolved.
            characterCard.health = characterCard.health + Mathf.Min(2, characterCard.maxHealth - characterCard.health);
            graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_INCREASE, delay + 0.3f));

            graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.SUCKING_BLOOD, delay, directionInWhichCharacterAttacked));
        }

        graphics.ExecuteCardAnimationForThisCardData(otherCard, new CardAnimationInstruction(CardGraphics.AnimationType.SWORD_ATTACK_FROM_ABOVE, delay));

        LevelControl.Direction directionInWhichFirstCardCAnAttackSecondCard = logicHelperMethods.GetDirectionInWhichCard1CanAttackCard2(characterCard, otherCard);

        //1
        int damageDealtFirstAttack = 0;
        // The first hit carries attack value 0 and is flagged as the special attack.
        CardGotAttackedFromDistance(characterCard.weaponSubTypeInPosession, otherCard, 0, ref damageDealtFirstAttack, directionInWhichFirstCardCAnAttackSecondCard, delay, true);

        //2
        int damageDealtSecondAttack = 0;
        // The second hit carries the full attackValue, 0.3 seconds after the first.
        CardGotAttackedFromDistance(characterCard.weaponSubTypeInPosession, otherCard, attackValue, ref damageDealtSecondAttack, directionInWhichFirstCardCAnAttackSecondCard, delay + 0.3f, false);

        // Both hits' reported damage is added to the level's total in one call.
        levelControl.logicData.IncreaseTotalDamageDealtCounter(damageDealtFirstAttack + damageDealtSecondAttack);
    }





    public override void ClashWithTrap(CardData characterCard, CardData otherCard)
    {
        if (otherCard.cardSubType == CARDS.CardSubType.POISON_BOTTLE_BIG || otherCard.cardSubType == CARDS.CardSubType.POISON_BOTTLE_SMALL)
        {
            // The bottle is neutralised with no effect on characterCard: its health is zeroed and
            // it is marked dead.
            otherCard.health = 0;
            SingletonMono<Sound>.Instance.PlayPotionBadSound(0);

            graphics.ExecuteCardAnimationForThisCardData(otherCard, new CardAnimationInstruction(CardGraphics.AnimationType.RECIEVED_DAMAGE_AND_DIED));

            otherCard.cardDied = true;
        }
        else
        {
            base.ClashWithTrap(characterCard, otherCard);
        }
    }
}
