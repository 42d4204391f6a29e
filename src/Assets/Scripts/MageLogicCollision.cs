/*
 * Collision rules for a wand-wielding character. A magic attack first hits the struck card with
 * the wand's value, and the wand then loses whatever damage landed. That same amount then hits the
 * card behind the target and, on four-wide rows, the card behind that one. These follow-on hits
 * skip coins, ore, rubies, max-health items, health cards and weapons. All reported damage is
 * summed into the level's total counter. Fire hitting the character heals it by 1 instead of
 * harming it and adds 1 to a charged fire wand. If the fire shield power is selected, it also
 * damages a random enemy.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MageLogicCollision : LogicCollision
{

    //ClashWithCard -> no sword? do magic
    public override void ClashWithEnemyWithMagic(CardData characterCard, CardData otherCard, LevelControl.Direction directionInWhichCharacterAttacked)
    {
        //was enemy Cthulhu and not killed? the second hit goes to it again
        bool otherCardWillChangeItsPlace = false;
        // This is decided from the wand and health values before the first hit. If the wand cannot
        // kill a CTHULHU target, the follow-on hit lands on the same target instead of the card
        // behind it.
        if(otherCard.cardSubType == CARDS.CardSubType.CTHULHU && characterCard.mainWeaponAttackValue < otherCard.health)
        {
            otherCardWillChangeItsPlace = true;
        }

        //declare
        int damageDealt = 0;
        // The card behind is looked up before any damage is dealt.
        CardData attackedCardNeighborCard = FindCardBehindAttackedCardIfAny(characterCard, otherCard);

        //show magic attack starting point
        if(characterCard.weaponSubTypeInPosession == CARDS.CardSubType.WAND_FIRE || characterCard.weaponSubTypeInPosession == CARDS.CardSubType.WAND_FIRE_SPECIAL)
        {
            // Each wand subtype has its own shooting effect. Any other weapon shows no starting
            // effect but still attacks.
            graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.FIRE_WAND_SHOOTING_EFFECT, 0, directionInWhichCharacterAttacked));
        }
        else if (characterCard.weaponSubTypeInPosession == CARDS.CardSubType.WAND_ICE)
        {
            graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.ICE_WAND_SHOOTING_EFFECT, 0, directionInWhichCharacterAttacked));
        }
        else if (characterCard.weaponSubTypeInPosession == CARDS.CardSubType.WAND_POISONED)
        {
            graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.POISON_WAND_SHOOTING_EFFECT, 0, directionInWhichCharacterAttacked));

        }


        //deal damage to enemy
        int attackPowerDealt = 0;
        // The damage that actually landed comes back through the ref. Example: a wand of 5 against
        // an enemy with 3 health that reports 3 dealt leaves the wand at 2.
        CardGotAttackedFromDistance(characterCard.weaponSubTypeInPosession, otherCard, characterCard.mainWeaponAttackValue, ref attackPowerDealt, directionInWhichCharacterAttacked, 0.15f, false);
        characterCard.mainWeaponAttackValue = characterCard.mainWeaponAttackValue - attackPowerDealt;

        // A wand at 0 or below is clamped to 0 and shown as broken.
        if (characterCard.mainWeaponAttackValue <= 0)
        {
            characterCard.mainWeaponAttackValue = 0;
            graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.ATTACK_TEXT_DECREASE));
            graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.CHARACTER_USED_WEAPON_AND_IT_BROKE));
        }
        else
        {
            graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.ATTACK_TEXT_DECREASE));
            graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.CHARACTER_USED_WEAPON_AND_IT_REMAINED));
        }
        // damageDealt accumulates every hit of this attack for the single counter update at the
        // end.
        damageDealt = damageDealt + attackPowerDealt;

        //deal damage to card behind card if identified earlier - anything but coins, ore, bottles, weapons
        List<CARDS.CardSubType> cardsThatCanNotBeMagicalyAttackedByThis = new List<CARDS.CardSubType>(){CARDS.CardSubType.ORE, CARDS.CardSubType.MAX_HEALTH_INCREASE, CARDS.CardSubType.RUBY, CARDS.CardSubType.COIN};
        // Pickups are excluded by subtype (the list above) and by card type (health and weapon
        // cards).
        List<CARDS.CardType> weaponsAndBottles = new List<CARDS.CardType>() { CARDS.CardType.HEALTH, CARDS.CardType.WEAPON };
        // The follow-on hit needs an eligible card behind the target even when it is redirected to
        // a CTHULHU target.
        if (attackedCardNeighborCard != null && !cardsThatCanNotBeMagicalyAttackedByThis.Contains(attackedCardNeighborCard.cardSubType) && !weaponsAndBottles.Contains(attackedCardNeighborCard.cardType))
        {
            int neighborDamageDealt = 0;
            // Follow-on hits use attackPowerDealt, the damage that landed on the first target, not
            // the wand's original value.
            if (otherCardWillChangeItsPlace)
            {
                // The CTHULHU target is hit again at 0.45 seconds, and the CHANGED animation
                // follows at 0.5 seconds.
                CardGotAttackedFromDistance(characterCard.weaponSubTypeInPosession, otherCard, attackPowerDealt, ref neighborDamageDealt, directionInWhichCharacterAttacked, 0.45f, false);

                graphics.ExecuteCardAnimationForThisCardData(otherCard, new CardAnimationInstruction(CardGraphics.AnimationType.CHANGED, 0.5f));
            }
            else
            {
                CardGotAttackedFromDistance(characterCard.weaponSubTypeInPosession, attackedCardNeighborCard, attackPowerDealt, ref neighborDamageDealt, directionInWhichCharacterAttacked, 0.45f, false);
            }
            damageDealt = damageDealt + neighborDamageDealt;
        }


        // look farther - on rows 4 wide deal damage to the card behind that card too - not to coin, ore, bottles, weapon
        int secondNeighborDamageDealt = 0;
        CardData attackedAttackedCardNeighborCard = null;

        if(attackedCardNeighborCard != null)
        {
            // The original target is passed as the attacker position, so the search continues one
            // card further along the same line.
            attackedAttackedCardNeighborCard = FindCardBehindAttackedCardIfAny(otherCard, attackedCardNeighborCard);
        }
        
        // The third card is hit only on rows 4 wide, with the same exclusions. It is hit even in
        // the CTHULHU case.
        if (attackedAttackedCardNeighborCard != null && levelControl.logicData.rowWidth == 4 && !cardsThatCanNotBeMagicalyAttackedByThis.Contains(attackedAttackedCardNeighborCard.cardSubType) && !weaponsAndBottles.Contains(attackedAttackedCardNeighborCard.cardType))
        {
            // The hit is staggered to 0.6 seconds, after the 0.15 and 0.45 second hits above.
            CardGotAttackedFromDistance(characterCard.weaponSubTypeInPosession, attackedAttackedCardNeighborCard, attackPowerDealt, ref secondNeighborDamageDealt, directionInWhichCharacterAttacked, 0.6f, false);
            damageDealt = damageDealt + secondNeighborDamageDealt;
        }

        // One update covers every hit of this attack.
        levelControl.logicData.IncreaseTotalDamageDealtCounter(damageDealt);
    }


    //get health from fire
    public override void CardGotAttackedFromDistance(CARDS.CardSubType attackingSubType, CardData cardData, int attackValue, ref int damageDealt, LevelControl.Direction directionFromAttackingCardToThisCard, float delay, bool thisIsSpecialAttack)
    {
        // Only hits on the character itself are reshaped.
        if(cardData == levelControl.logicData.characterCardData)
        {
            // This test checks for WAND_FIRE and the fire traps only, not WAND_FIRE_SPECIAL.
            if (cards.listOfAllFireTraps.Contains(attackingSubType) || attackingSubType == CARDS.CardSubType.WAND_FIRE)
            {

                // With the fire shield selected, a random enemy also takes power-scaled damage 0.5
                // seconds later.
                if (levelControl.gameAndCharacterData.thisPowerSelected[(int)POWER_ID.ID_FIRE_SHIELD])
                {
                    int level = levelControl.gameAndCharacterData.powersLevels[(int)POWER_ID.ID_FIRE_SHIELD];
                    int damage = powers.GetPowerStrengthByIDAndLevel((int)POWER_ID.ID_FIRE_SHIELD, level);
                    StartCoroutine(DamageRandomEnemy(0.5f, damage));
                }


                // Fire heals 1 instead of wounding, capped at maxHealth, e.g. health 10 of 10
                // stays 10.
                cardData.health++;

                if (cardData.health > cardData.maxHealth)
                {
                    cardData.health = cardData.maxHealth;
                }
                graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_INCREASE, delay));
                graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.FIRE_IMPLOSION, delay));


                if (cardData.weaponSubTypeInPosession == CARDS.CardSubType.WAND_FIRE || cardData.weaponSubTypeInPosession == CARDS.CardSubType.WAND_FIRE_SPECIAL)
                {
                    // Only a charged fire wand gains 1. A wand at 0 stays empty.
                    if (cardData.mainWeaponAttackValue > 0)
                    {
                        cardData.mainWeaponAttackValue++;

                        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.ATTACK_TEXT_INCREASE, delay));
                    }
                }



                // Returning here skips the base damage handling, so damageDealt stays as passed
                // in.
                return;
            }
        }

        base.CardGotAttackedFromDistance(attackingSubType, cardData, attackValue, ref damageDealt, directionFromAttackingCardToThisCard, delay, thisIsSpecialAttack);
    }
}
