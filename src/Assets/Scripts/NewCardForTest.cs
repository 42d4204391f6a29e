/*
 * Serves a fixed, looping sequence of test cards, each with a subtype, a health-or-bonus value and
 * a bomb timer. Awake resets the cursor and builds the 21-entry list. GetNewCard returns the entry
 * at the cursor and advances it, wrapping back to the start after the last entry. Awake must run
 * before GetNewCard, since the list is created there.
 */
using System.Collections.Generic;
using UnityEngine;


public class NewCardDataForTest
{
    public CARDS.CardSubType cardSubType;
    public int healthOrBonusValue;
    public int bombTimer;

    public NewCardDataForTest(CARDS.CardSubType cardSubType, int healthOrBonusValue, int bombTimer) {
        this.cardSubType = cardSubType;
        this.healthOrBonusValue = healthOrBonusValue;
        this.bombTimer = bombTimer;
    }
}


public class NewCardForTest : SingletonMono<NewCardForTest>
{
    private int pointer;
    private List<NewCardDataForTest> listOfNewCardClasses;

    public NewCardForTest() { //constructor
    }

    void Awake () {
		pointer = 0;

        listOfNewCardClasses = new List<NewCardDataForTest>() {
            new NewCardDataForTest(CARDS.CardSubType.SCAR_ZOMBIE, 3, 3),
            new NewCardDataForTest(CARDS.CardSubType.ICE_1, 14, 2),
            new NewCardDataForTest(CARDS.CardSubType.WAND_FIRE, 4, 3),
            new NewCardDataForTest(CARDS.CardSubType.ROTATING_CANNON_3, 2, 3),
            new NewCardDataForTest(CARDS.CardSubType.ROTATING_CANNON_3, 9, 3),
            new NewCardDataForTest(CARDS.CardSubType.DYNAMITE, 8, 2),
            new NewCardDataForTest(CARDS.CardSubType.PIG, 3, 3),
            new NewCardDataForTest(CARDS.CardSubType.ZOMBIE_WITHOUT_MASK, 12, 2),
            new NewCardDataForTest(CARDS.CardSubType.RUBY, 10, 3),
            new NewCardDataForTest(CARDS.CardSubType.WAND_ICE, 5, 3),
            new NewCardDataForTest(CARDS.CardSubType.ROTATING_CANNON_3, 5, 3),
            new NewCardDataForTest(CARDS.CardSubType.BAT_WITH_BOMB, 5, 3),
            new NewCardDataForTest(CARDS.CardSubType.MOUSE, 5, 3),
            new NewCardDataForTest(CARDS.CardSubType.BLUE_MONSTER, 5, 3),
            new NewCardDataForTest(CARDS.CardSubType.MUSHROOM, 5, 3),
            new NewCardDataForTest(CARDS.CardSubType.SKELETON, 6, 3),
            new NewCardDataForTest(CARDS.CardSubType.BLUE_MONSTER, 5, 3),
            new NewCardDataForTest(CARDS.CardSubType.DYNAMITE, 7, 3),
            new NewCardDataForTest(CARDS.CardSubType.ICE_1, 4, 3),
            new NewCardDataForTest(CARDS.CardSubType.SCAR_ZOMBIE, 6, 3),
            new NewCardDataForTest(CARDS.CardSubType.BAT, 5, 3),
        };
	}

    public NewCardDataForTest GetNewCard()
    {
        // The wrap is checked before reading, so the 22nd call returns the first entry again.
        if (pointer >= listOfNewCardClasses.Count)
        {
            pointer = 0;
        }

        NewCardDataForTest cardClass = listOfNewCardClasses[pointer];

        pointer++;

        // Returns the stored object itself, so any changes a caller makes stay in the list for
        // later cycles.
        return cardClass;
    }

}
