/*
 * Builds a three-card choice for an opened chest and swaps the chest card for the card the player
 * picks. SelectRandomCardsForDifferentSlots must run first. It fills card0, card1 and card2 by
 * drawing one subtype from each slot's fixed pool, then derives type, level, health and bonus
 * through the GameManager components. Show3Cards puts their sprites, names and values on the
 * MenuManager item objects, and AnimateItems triggers the item groups one second apart. An
 * ItemNSelected call copies the chosen card into chestCardData, closes the panel, plays the change
 * animation and sets the game back to WAITING.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChestSelectItems : SingletonMono<ChestSelectItems>
{
    /// <summary>
    /// The chest card being replaced; the chosen card takes its row and column, and it is passed
    /// second to the copy call and then animated as CHANGED.
    /// </summary>
    public CardData chestCardData;
    /// <summary>
    /// Set only by SelectRandomCardsForDifferentSlots and null until then, so the Item and Show
    /// methods need it to have run.
    /// </summary>
    private CardData card0, card1, card2;

    private MenuManager menuManager;
    private CARDS cards;
    private LogicNewCard logicNewCard;
    private Graphics1 graphics;
    private LevelControl levelControl;

    /// <summary>
    /// Slot 0 draws from three subtypes, slot 1 from five and slot 2 from six, each with equal
    /// odds.
    /// </summary>
    List<CARDS.CardSubType> subtypesForTheSlot0;
    List<CARDS.CardSubType> subtypesForTheSlot1;
    List<CARDS.CardSubType> subtypesForTheSlot2;

    /// <summary>
    /// The pools are filled in the constructor, so they already exist before any Unity callback
    /// runs.
    /// </summary>
    public ChestSelectItems() { //constructor

        subtypesForTheSlot0 = new List<CARDS.CardSubType>()
        {
                CARDS.CardSubType.BOW_1,
                CARDS.CardSubType.BOW_ELECTRIC,
                CARDS.CardSubType.BOW_POISON,

        };


        subtypesForTheSlot1 = new List<CARDS.CardSubType>()
        {
            CARDS.CardSubType.WAND_POISONED,
            CARDS.CardSubType.WAND_FIRE,
            CARDS.CardSubType.SWORD_HURRICANE,
            CARDS.CardSubType.SWORD_HEALING,
            CARDS.CardSubType.SWORD_VAMPIRE,


        };


        subtypesForTheSlot2 = new List<CARDS.CardSubType>()
        {
            CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_LARGE,
            CARDS.CardSubType.HEALTH_LARGE,
            CARDS.CardSubType.RUBY,
            CARDS.CardSubType.FIRE_STORM_SPELL,
            CARDS.CardSubType.HURRICANE,
            CARDS.CardSubType.POTION_OF_INVINCIBILITY,
             };
    }

    void Awake() {
        // The object named GameManager must carry all five components fetched here.
        menuManager = GameObject.Find("GameManager").GetComponent<MenuManager>();
        cards = GameObject.Find("GameManager").GetComponent<CARDS>();
        logicNewCard = GameObject.Find("GameManager").GetComponent<LogicNewCard>();
        graphics = GameObject.Find("GameManager").GetComponent<Graphics1>();
        levelControl = GameObject.Find("GameManager").GetComponent<LevelControl>();
    }

    public void Item0Selected()
    {
        // card0 takes the chest's grid position before the copy, so the card left in the chest's
        // slot keeps that row and column.
        card0.row = chestCardData.row;
        card0.column = chestCardData.column;

        CardData.CopyValuesFromCardData1ToCardData2(card0, chestCardData);

        menuManager.ChestItemSelectionPanel.SetActive(false);

        graphics.ExecuteCardAnimationForThisCardData(chestCardData, new CardAnimationInstruction(CardGraphics.AnimationType.CHANGED, 0.25f));

        // The state returns to WAITING only after the panel is hidden and the change animation has
        // started.
        levelControl.gameState = LevelControl.GameState.WAITING;
    }

    public void Item1Selected()
    {
        // Same steps as Item0Selected, for the second slot.
        card1.row = chestCardData.row;
        card1.column = chestCardData.column;

        CardData.CopyValuesFromCardData1ToCardData2(card1, chestCardData);

        menuManager.ChestItemSelectionPanel.SetActive(false);

        graphics.ExecuteCardAnimationForThisCardData(chestCardData, new CardAnimationInstruction(CardGraphics.AnimationType.CHANGED, 0.25f));

        levelControl.gameState = LevelControl.GameState.WAITING;
    }

    public void Item2Selected()
    {
        // Same steps again, for the third slot.
        card2.row = chestCardData.row;
        card2.column = chestCardData.column;

        CardData.CopyValuesFromCardData1ToCardData2(card2, chestCardData);

        menuManager.ChestItemSelectionPanel.SetActive(false);

        graphics.ExecuteCardAnimationForThisCardData(chestCardData, new CardAnimationInstruction(CardGraphics.AnimationType.CHANGED, 0.25f));

        levelControl.gameState = LevelControl.GameState.WAITING;
    }




    public void SelectRandomCardsForDifferentSlots()
    {
        // Fresh objects on each call, so a previous chest's picks are never reused.
        card0 = new CardData();
        card0.InstantiateEmpty();
        card1 = new CardData();
        card1.InstantiateEmpty();
        card2 = new CardData();
        card2.InstantiateEmpty();


        // Integer Random.Range excludes its maximum, so the index runs from 0 to Count-1; for
        // example, slot 0 yields 0, 1 or 2.
        card0.cardSubType = subtypesForTheSlot0[Random.Range(0, subtypesForTheSlot0.Count)];
        card1.cardSubType = subtypesForTheSlot1[Random.Range(0, subtypesForTheSlot1.Count)];
        card2.cardSubType = subtypesForTheSlot2[Random.Range(0, subtypesForTheSlot2.Count)];

        // Type comes from subtype and level from type, so these steps must stay in this order,
        // ahead of filling health and bonus.
        card0.cardType = cards.GetCardTypeBasedOnCardSubType(card0.cardSubType);
        card1.cardType = cards.GetCardTypeBasedOnCardSubType(card1.cardSubType);
        card2.cardType = cards.GetCardTypeBasedOnCardSubType(card2.cardSubType);

        card0.cardLevel = logicNewCard.GetCardLevelOfNewCardBasedOnType(card0.cardType);
        card1.cardLevel = logicNewCard.GetCardLevelOfNewCardBasedOnType(card1.cardType);
        card2.cardLevel = logicNewCard.GetCardLevelOfNewCardBasedOnType(card2.cardType);

        cards.PopulateHealthAndBonusDependingOnTypeAndSubtype(card0);
        cards.PopulateHealthAndBonusDependingOnTypeAndSubtype(card1);
        cards.PopulateHealthAndBonusDependingOnTypeAndSubtype(card2);

    }

    public void Show3Cards() {

        // The sprite is loaded by the subtype's enum name, for example Textures/Cards/RUBY; a
        // missing asset leaves a null sprite.
        menuManager.ItemSprite[0].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/Cards/" + card0.cardSubType);
        menuManager.ItemSprite[1].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/Cards/" + card1.cardSubType);
        menuManager.ItemSprite[2].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/Cards/" + card2.cardSubType);

        ShowNames();
        ShowHealthText();
    }

    public void AnimateItems() {
        // Delays of 0, 1 and 2 seconds make the groups move one after another; each group's
        // Animator needs a "move" trigger.
        StartCoroutine(AnimateGroupAfterDelay(0f, menuManager.ItemGroup[0]));
        StartCoroutine(AnimateGroupAfterDelay(1f, menuManager.ItemGroup[1]));
        StartCoroutine(AnimateGroupAfterDelay(2f, menuManager.ItemGroup[2]));
    }

    //general functions
    IEnumerator AnimateGroupAfterDelay(float delay, GameObject group) {
        yield return new WaitForSeconds(delay);
        group.GetComponent<Animator>().SetTrigger("move");
    }

    private void ShowHealthText() {
        for (int i = 0; i < 3; i++) {


            CardData cardData = card0;
            if (i == 1) {
                cardData = card1;
            } else if (i == 2) {
                cardData = card2;
            }

            // Shows the larger of health and bonus, so a card whose value sits in bonus still
            // shows it; health 0 with bonus 5 shows 5.
            int health = Mathf.Max(cardData.health, cardData.bonus);
            menuManager.ItemHealthText[i].GetComponent<TextMesh>().text = health.ToString();
        }
    }

    private void ShowNames() {


        int languageNumber = menuManager.gameAndCharacterData.languageID; //get language number


        for (int i = 0; i < 3; i++) {

            CARDS.CardSubType cardSubType = card0.cardSubType;
            if (i == 1) {
                cardSubType = card1.cardSubType;
            } else if (i == 2) {
                cardSubType = card2.cardSubType;
            }


            menuManager.ItemNameText[i].SetActive(false); //disactivate to prevent old text disply while setting all variables

            // The enum name serves as the translation key; the found ID picks the row and
            // languageNumber picks the column of translationsArray.
            string inputSingularTranslationEqualsDictionaryKey = cardSubType.ToString();
            int translationID = menuManager.translationData.GetIDBasedOnThisName(inputSingularTranslationEqualsDictionaryKey);

            // Language IDs 18 to 22 get line spacing 0.9; every other ID gets 0.47.
            if (languageNumber == 19 || languageNumber == 20 || languageNumber == 18 || languageNumber == 21 || languageNumber == 22) {
                menuManager.ItemNameText[i].GetComponent<TextMesh>().lineSpacing = 0.9f;
            } else {
                menuManager.ItemNameText[i].GetComponent<TextMesh>().lineSpacing = 0.47f;
            }

            menuManager.ItemNameText[i].GetComponent<TextMesh>().text = menuManager.translationData.translationsArray[translationID, languageNumber];

            menuManager.ItemNameText[i].SetActive(true); //activate again

        }
    }

     

}
