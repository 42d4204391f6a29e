/*
 * Collision rules for a character that can carry bombs as a weapon. When the character touches a
 * disabled-bomb weapon bonus or a bomb-type trap, the bomb becomes the character's weapon, with a
 * fuse timer, if its value beats the current weapon, and any lesser weapon is sold first. The card
 * that was touched is consumed either way. Ranged hits on the character are reshaped. Fire sets
 * the character burning unless the fire shield power is selected. Bomb and dynamite blasts skip
 * the base damage path, and with the bomb shield power selected they instead start a coroutine
 * that damages a random enemy.
 */
using UnityEngine;
using System.Linq;

public class GrenadierLogicCollision : LogicCollision
{

    public override void ClashWithWeaponBonus(CardData characterCard, CardData otherCard)
    {
        if (otherCard.cardSubType == CARDS.CardSubType.BOMB_WEAPON_DISABLED)
        {
            SingletonMono<Sound>.Instance.PlayClashSound(0);

            //1 - sell weapon
            if (characterCard.mainWeaponAttackValue > 0 && characterCard.mainWeaponAttackValue < otherCard.bonus)
            {
                levelControl.SellCharacterWeaponWithoutSpecialWEaponEffects();
            }

            //2 - picking up BombWeapon
            if (characterCard.mainWeaponAttackValue < otherCard.bonus)
            {
                // A bomb picked up from a bonus always starts at timer 6, unlike traps, which pass
                // on their own timer.
                characterCard.bombTimer = 6;

                characterCard.weaponSubTypeInPosession = CARDS.CardSubType.BOMB_WEAPON;
                characterCard.mainWeaponAttackValue = otherCard.bonus;
                graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.CHARACTER_RECIEVED_NEW_WEAPON));
                graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.ATTACK_TEXT_INCREASE));

            }

            // The bonus is consumed whether or not it was taken.
            otherCard.bonus = 0;
            graphics.ExecuteCardAnimationForThisCardData(otherCard, new CardAnimationInstruction(CardGraphics.AnimationType.RECIEVED_DAMAGE_AND_DIED));
            otherCard.cardDied = true;
        }
        else
        {
            base.ClashWithWeaponBonus(characterCard, otherCard);
        }
    }

    public override void ClashWithTrap(CardData characterCard, CardData otherCard)
    {
        // These four trap subtypes are treated as bombs to pick up. A trap's health stands for the
        // bomb's strength.
        if (otherCard.cardSubType == CARDS.CardSubType.BOMB || otherCard.cardSubType == CARDS.CardSubType.BOMB_POISON || otherCard.cardSubType == CARDS.CardSubType.DYNAMITE || otherCard.cardSubType == CARDS.CardSubType.BOMB_GOOD)
        {
            //1 - sell weapon

            if (characterCard.mainWeaponAttackValue > 0)
            {
                // A weapon that is weaker than the bomb is sold with a coin sound. An equal or
                // stronger weapon, or no weapon, only plays the clash sound.
                if (characterCard.mainWeaponAttackValue < otherCard.health)
                {
                    levelControl.SellCharacterWeaponWithoutSpecialWEaponEffects();

                    SingletonMono<Sound>.Instance.PlayCoinSound(0);
                }
                else
                {
                    SingletonMono<Sound>.Instance.PlayClashSound(0);

                }
            }
            else
            {
                SingletonMono<Sound>.Instance.PlayClashSound(0);

            }

            //2 - picking up BombWeapon
            if (characterCard.mainWeaponAttackValue < otherCard.health)
            {
                // The held bomb gets the trap's remaining timer plus one, e.g. a trap at 3 gives
                // the character 4.
                characterCard.bombTimer = otherCard.bombTimer + 1;

                // Each trap subtype maps to its own weapon subtype.
                if (otherCard.cardSubType == CARDS.CardSubType.BOMB)
                {
                    characterCard.weaponSubTypeInPosession = CARDS.CardSubType.BOMB_WEAPON;
                }

                if (otherCard.cardSubType == CARDS.CardSubType.BOMB_WEAPON_DISABLED)
                {
                    characterCard.weaponSubTypeInPosession = CARDS.CardSubType.BOMB_WEAPON;
                }

                if (otherCard.cardSubType == CARDS.CardSubType.BOMB_POISON)
                {
                    characterCard.weaponSubTypeInPosession = CARDS.CardSubType.BOMB_POISON_WEAPON;
                }

                if (otherCard.cardSubType == CARDS.CardSubType.DYNAMITE)
                {
                    characterCard.weaponSubTypeInPosession = CARDS.CardSubType.DYNAMITE_WEAPON;
                }

                if (otherCard.cardSubType == CARDS.CardSubType.BOMB_GOOD)
                {
                    characterCard.weaponSubTypeInPosession = CARDS.CardSubType.BOMB_GOOD_WEAPON;
                }

                // The weapon value becomes the trap's health, e.g. a trap with 5 health gives a
                // weapon of 5.
                characterCard.mainWeaponAttackValue = otherCard.health;
                graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.CHARACTER_RECIEVED_NEW_WEAPON));
                graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.ATTACK_TEXT_INCREASE));
            }

            // The trap is removed in every case, whether it was picked up or not.
            otherCard.health = 0;
            graphics.ExecuteCardAnimationForThisCardData(otherCard, new CardAnimationInstruction(CardGraphics.AnimationType.RECIEVED_DAMAGE_AND_DIED));
            otherCard.cardDied = true;
        }
        else
        {
            base.ClashWithTrap(characterCard, otherCard);
        }
    }




    public override void CardGotAttackedFromDistance(CARDS.CardSubType attackingSubType, CardData cardData, int attackValue, ref int damageDealt, LevelControl.Direction directionFromAttackingCardToThisCard, float delay, bool thisIsSpecialAttack)
    {
        // Fire wands or any listed fire trap hitting the character ignite it, but only when the
        // fire shield power is not selected. A character that is already burning is left as is, so
        // its timer is not reset. Execution then continues to the bomb checks and base handling
        // below.
        if ((attackingSubType == CARDS.CardSubType.WAND_FIRE || attackingSubType == CARDS.CardSubType.WAND_FIRE_SPECIAL || cards.listOfAllFireTraps.Contains(attackingSubType)) && cardData == levelControl.logicData.characterCardData && levelControl.gameAndCharacterData.thisPowerSelected[(int)POWER_ID.ID_FIRE_SHIELD] == false)
        {
            if (cardData.currentEffect != CardData.CardCurrentEffect.BURNING)
            {
                cardData.currentEffect = CardData.CardCurrentEffect.BURNING;
                cardData.startedBurningOnThisStep = true;
                cardData.burningTimer = 999;

                graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.SWITCH_TO_BURNING_CONSTANT_EFFECT, delay));
            }
        }


        // With the bomb shield selected, a BOMB or DYNAMITE hit on the character is absorbed.
        if (levelControl.gameAndCharacterData.thisPowerSelected[(int)POWER_ID.ID_BOMB_SHIELD])
        {
            if (attackingSubType == CARDS.CardSubType.BOMB || attackingSubType == CARDS.CardSubType.DYNAMITE)
            {
                if (cardData == levelControl.logicData.characterCardData)
                {
                    graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.SHOW_BOMB_SHIELD));
                    // Reported damage is forced to 0.
                    damageDealt = 0;

                    // The counter-damage comes from the power's strength at its current level.
                    int level = levelControl.gameAndCharacterData.powersLevels[(int)POWER_ID.ID_BOMB_SHIELD];
                    int damage = powers.GetPowerStrengthByIDAndLevel((int)POWER_ID.ID_BOMB_SHIELD, level);
                    // The coroutine damages a random enemy after 0.5 seconds. The return skips all
                    // base damage handling.
                    StartCoroutine(DamageRandomEnemy(0.5f, damage));
                    return;
                }
            }
        }

        // Without the shield, bomb and dynamite hits on the character only play the hurt animation
        // and return before the base handler. damageDealt is left as passed in.
        if (attackingSubType == CARDS.CardSubType.BOMB || attackingSubType == CARDS.CardSubType.DYNAMITE)
        {
            if (cardData == levelControl.logicData.characterCardData)
            {
                graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.RECIEVED_DAMAGE_AND_LIVED, delay));
                return;
            }
        }

        // All other hits use the base handling, including hits on any card other than the
        // character and fire hits.
        base.CardGotAttackedFromDistance(attackingSubType, cardData, attackValue, ref damageDealt, directionFromAttackingCardToThisCard, delay, thisIsSpecialAttack);
    }


}
