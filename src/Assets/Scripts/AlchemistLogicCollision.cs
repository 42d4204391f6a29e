/*
 * Gives the alchemist character its own reactions to potion cards and leaves every other case to
 * the shared LogicCollision rules. Poison and evil potions that hit the character are destroyed
 * here instead of going through the base trap logic, and they can turn a plain sword into a
 * poisoned variant. Healing cards still go through the base health logic, but before that they may
 * turn a plain sword into a healing sword. Both paths count the power timers down by one.
 */
using UnityEngine;

public class AlchemistLogicCollision : LogicCollision
{

    public override void ClashWithTrap(CardData characterCard, CardData otherCard)
    {
        // Only these four potion subtypes get the alchemist handling; any other trap goes to the
        // base rule in the else branch.
        if (otherCard.cardSubType == CARDS.CardSubType.POISON_BOTTLE_BIG || otherCard.cardSubType == CARDS.CardSubType.POISON_BOTTLE_SMALL || otherCard.cardSubType == CARDS.CardSubType.EVIL_POTION_TO_HALF_HP || otherCard.cardSubType == CARDS.CardSubType.EVIL_POTION_TO_1_HP)
        {
            otherCard.health = 0;
            SingletonMono<Sound>.Instance.PlayPotionBadSound(0);

            levelControl.logicPowers.DecreaseTimers(1);

            graphics.ExecuteCardAnimationForThisCardData(otherCard, new CardAnimationInstruction(CardGraphics.AnimationType.RECIEVED_DAMAGE_AND_DIED));

            otherCard.cardDied = true;

            // The sword variant depends on the potion: poison bottles give SWORD_POISONED, and the
            // evil potions below give SWORD_POISONED_2.
            if (otherCard.cardSubType == CARDS.CardSubType.POISON_BOTTLE_BIG || otherCard.cardSubType == CARDS.CardSubType.POISON_BOTTLE_SMALL)
            {
                // Only an unbroken SWORD1 (attack above zero) is upgraded; other weapons and a
                // spent sword stay as they are.
                if (characterCard.weaponSubTypeInPosession == CARDS.CardSubType.SWORD1 && characterCard.mainWeaponAttackValue > 0)
                {
                    characterCard.weaponSubTypeInPosession = CARDS.CardSubType.SWORD_POISONED;
                    graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.CHARACTER_RECIEVED_NEW_WEAPON));
                }
            }

            if (otherCard.cardSubType == CARDS.CardSubType.EVIL_POTION_TO_1_HP || otherCard.cardSubType == CARDS.CardSubType.EVIL_POTION_TO_HALF_HP)
            {
                if (characterCard.weaponSubTypeInPosession == CARDS.CardSubType.SWORD1 && characterCard.mainWeaponAttackValue > 0)
                {
                    characterCard.weaponSubTypeInPosession = CARDS.CardSubType.SWORD_POISONED_2;
                    graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.CHARACTER_RECIEVED_NEW_WEAPON));
                }
            }

        }
        else
        {
            base.ClashWithTrap(characterCard, otherCard);
        }


    }

    public override void ClashWithHealth(CardData characterCard, CardData otherCard)
    {

        if (otherCard.cardSubType == CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_LARGE || otherCard.cardSubType == CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_SMALL || otherCard.cardSubType == CARDS.CardSubType.HEALTH_LARGE || otherCard.cardSubType == CARDS.CardSubType.HEALTH_SMALL)
        {
            levelControl.logicPowers.DecreaseTimers(1);

            if (characterCard.weaponSubTypeInPosession == CARDS.CardSubType.SWORD1 && characterCard.mainWeaponAttackValue > 0)
            {
                characterCard.weaponSubTypeInPosession = CARDS.CardSubType.SWORD_HEALING;
                graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.CHARACTER_RECIEVED_NEW_WEAPON));
            }
        }

        // This runs for every health card, whether or not the sword changed, so the base health
        // handling still applies after any upgrade.
        base.ClashWithHealth(characterCard, otherCard);
    }
}
