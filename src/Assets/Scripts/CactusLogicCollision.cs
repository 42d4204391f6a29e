/*
 * Makes the cactus character immune to the five spike trap subtypes: such a trap is zeroed,
 * flagged dead and destroyed with a clash sound, and this method leaves the character untouched.
 * Every other trap goes to the base LogicCollision rule.
 */
using UnityEngine;

public class CactusLogicCollision : LogicCollision
{
    public override void ClashWithTrap(CardData characterCard, CardData otherCard)
    {
        if (otherCard.cardSubType == CARDS.CardSubType.ROTATING_SPIKES_1 || otherCard.cardSubType == CARDS.CardSubType.ROTATING_SPIKES_2_1 || otherCard.cardSubType == CARDS.CardSubType.ROTATING_SPIKES_2_2 || otherCard.cardSubType == CARDS.CardSubType.ROTATING_SPIKES_3 || otherCard.cardSubType == CARDS.CardSubType.FOLDING_SPIKES)
        {
            SingletonMono<Sound>.Instance.PlayClashSound(0);

            otherCard.bonus = 0;
            otherCard.health = 0;

            otherCard.cardDied = true;

            graphics.ExecuteCardAnimationForThisCardData(otherCard, new CardAnimationInstruction(CardGraphics.AnimationType.RECIEVED_DAMAGE_AND_DIED));
        }
        else
        {
            base.ClashWithTrap(characterCard, otherCard);
        }
    }
}
