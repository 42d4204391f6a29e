using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs the selected powers in battle: per-slot timers count down, activate at zero, then reload to
/// their recharge time. The powerType, powerEffect, powerRechargeTime and powerTimer arrays share
/// the same slot index.
/// </summary>
public class LogicPowers : MonoBehaviour {
    // If regarding sprites and numbers - we don't like how unity inspector handles arrays, so bear with us
    [Header("Power objects in battle mode:")]
    public GameObject [] powerSprite;
    public GameObject [] powerCountdownText;
    public GameObject [] powerBackground;
    public GameObject powerInfoButton;
    LevelControl levelControl;
    CardData characterCardData;
    CardData [,] cardsDataArray;
    Graphics1 graphics;
    GameAndCharacterData gameAndCharacterData;
    MenuManager menuManager;
    public int numberOfSelectedPowers;
    CARDS cards;
    POWERS powers;
    public int [] powerType;
    public int [] powerEffect;
    public int [] powerRechargeTime;
    public int [] powerTimer;
    LogicHelperMethods logicHelperMethods;

    int explodeBonusStrength;


    void Awake()
    {
        levelControl = GetComponent<LevelControl>();
        graphics = GetComponent <Graphics1>();
        cards = GetComponent<CARDS>();
        logicHelperMethods = GetComponent<LogicHelperMethods>();
        menuManager = GetComponent<MenuManager>();
        powers = GetComponent<POWERS>();
    }


    /// <summary>
    /// Runs after every Awake, so menuManager is already set. This 3x3 array is only a placeholder
    /// until ActivatePower takes logicData's array.
    /// </summary>
    void Start()
    {
        cardsDataArray = new CardData [3,3];
        gameAndCharacterData = menuManager.gameAndCharacterData;
    }


    /// <summary>
    /// Data must be filled before drawing, because drawing reads powerType and the timers.
    /// </summary>
    public void StartGameFieldData(){
        FillPowersData();
        DrawSelectedPowersOnBattleScreen();
    }


    void FillPowersData(){
        // reset
        numberOfSelectedPowers = 0;
        // get number of selected powers and sprites
        for (int i = 0; i < 20; i++){
            if (gameAndCharacterData.thisPowerSelected[i] == true){
                numberOfSelectedPowers++;
                if (numberOfSelectedPowers >3){
                    break;
                }
            }
        }
        // initial data
        powerType = new int[numberOfSelectedPowers];
        powerEffect = new int[numberOfSelectedPowers];
        powerRechargeTime = new int[numberOfSelectedPowers];
        powerTimer = new int[numberOfSelectedPowers];
        // fill power data
        CalculatePowersStrengthAndRechargeTime(true);
    }


    /// <summary>
    /// Pass false mid-round to recompute strength and recharge time while keeping the running
    /// timers.
    /// </summary>
    public void CalculatePowersStrengthAndRechargeTime(bool isThisABeginningOfTheRound){
        // fill power data
        int counter = 0;
        // we need to calculate this first - because it changes recharge time
        int dexterityEffect = 0;
        // Dexterity is collected in this first pass so it can shorten every selected power,
        // including ones in earlier slots.
        for (int i = 0; i < 20; i++){
            if (gameAndCharacterData.thisPowerSelected[i] == true){
                powerType[counter] = i;
                int powerLevel = gameAndCharacterData.powersLevels[i];
                // effect strength and recharge time is calculated automatically
                powerEffect[counter] = powers.GetPowerStrengthByIDAndLevel(i, powerLevel);
                powerRechargeTime[counter] = powers.GetRechargeTimeByIDAndLevel(i, powerLevel);
                if (isThisABeginningOfTheRound){
                    // timers reset after beginning of the round
                    powerTimer[counter] = powerRechargeTime[counter];
                }
                counter++;
                // thread for changing dexterity
                if (i == POWERS.DEXTERITY_UP){
                    dexterityEffect = powers.GetPowerStrengthByIDAndLevel(i, powerLevel);
                }
                if (counter > 3){
                    break;
                }
            }
        }
        // decrease power recharge times by dexterity
        for (int i = 0; i < numberOfSelectedPowers; i++){
            // Recharge never drops below 1, e.g. recharge 6 with dexterity 8 gives 1, so a power
            // cannot fire every turn with zero wait.
            powerRechargeTime[i] = Mathf.Max(1, powerRechargeTime[i] - dexterityEffect);
            if (isThisABeginningOfTheRound){
                powerTimer[i] = powerRechargeTime[i];
            }
        }
        // check the selected character - for one of them teleport power recharge time is decreased by 5
        DecreaseRechargeTimeIfCertainCharacterIsSelected(isThisABeginningOfTheRound);
    }


    /// <summary>
    /// Timers are reset only at round start. Mid-round, a shortened recharge time applies from the
    /// next reload.
    /// </summary>
    void DecreaseRechargeTimeIfCertainCharacterIsSelected(bool isThisABeginningOfTheRound){
        switch(menuManager.GetCharacterIdBySybType(levelControl.logicData.characterCardData.cardSubType)){
            case (int)CharactersData.CharacterID.KNIGHT:
                break;
            case (int)CharactersData.CharacterID.MAGE:
                break;
            case (int)CharactersData.CharacterID.ROYAL_BLACKSMITH:
                break;
            case (int)CharactersData.CharacterID.PALADIN:
                break;
            case (int)CharactersData.CharacterID.PRIEST:
                if (numberOfSelectedPowers > 0 && powerType[0] == POWERS.TELEPORT){
                    // Example: teleport recharge 4 becomes max(1, 4-5) = 1.
                    powerRechargeTime[0] = Mathf.Max(1, powerRechargeTime[0] - 5);
                }
                if (numberOfSelectedPowers > 1 && powerType[1] == POWERS.TELEPORT){
                    powerRechargeTime[1] = Mathf.Max(1, powerRechargeTime[1] - 5);
                }
                if (numberOfSelectedPowers > 2 && powerType[2] == POWERS.TELEPORT){
                    powerRechargeTime[2] = Mathf.Max(1, powerRechargeTime[2] - 5);
                }
                break;
            default:
                break;
        }
        // in case we decreased power recharge time, timer needs to be accordingly set again - at the beginning of the round
        if (isThisABeginningOfTheRound){
            for (int i = 0; i < numberOfSelectedPowers; i++){
                powerTimer[i] = powerRechargeTime[i];
            }
        }
    }


    void DrawSelectedPowersOnBattleScreen(){
        for (int i = 0; i < 3; i++){
            powerBackground[i].SetActive(false);
            if (i < numberOfSelectedPowers){
                powerSprite[i].SetActive(true);
                powerSprite[i].GetComponent<SpriteRenderer>().sprite = powers.GetSpriteById(powerType[i]);
                StartCoroutine(UpdatePowersTextsAfterDelay(i, 0));
            }
            else {
                powerSprite[i].SetActive(false);
            }
            ShowOrHidePowerText(i);
        }
    }


    /// <summary>
    /// Highlights only the slot whose power is waiting for a target and turns off the rest.
    /// </summary>
    public void DrawPulsingOutlineForPendingPower(int powerID){
        for (int i = 0; i < 3; i++){
            if (i < numberOfSelectedPowers){
                if (powerType[i] == powerID){
                    powerBackground[i].SetActive(true);
                }
                else {   
                    powerBackground[i].SetActive(false);
                }
            }
        }
    }
    
           
    /// <summary>
    /// Explode or teleport counts as charged when its timer is zero or when it is already waiting
    /// for its target. Both being true is what keeps the power message on.
    /// </summary>
    public bool ReturnTrueIfExplosionPowerAndTeleportPowerAreSelectedAndCharged(){
        bool explodePowerIsCharged = false;
        bool teleportPowerIsCharged = false;
        for (int i = 0; i < 3; i++){
            if (i < numberOfSelectedPowers && powerType[i] == POWERS.EXPLODE){
                // if this pow er is not discharging right now
                if (powerTimer[i] == 0 || levelControl.powerState == LevelControl.PowerState.WAITING_FOR_PLAYER_TO_POINT_ON_POTION_TO_EXPLODE){
                    explodePowerIsCharged = true;
                }
            }
            if (i < numberOfSelectedPowers && powerType[i] == POWERS.TELEPORT){
                // if this pow er is not discharging right now
                // second condition is here that if player has clicked this power but hasnt selected a card to teleport, it wont discharge
                if (powerTimer[i] == 0 || levelControl.powerState == LevelControl.PowerState.WAITING_FOR_PLAYER_TO_POINT_ON_CARD_TO_SWAP){
                    teleportPowerIsCharged = true;
                }
            }
        }
        if (explodePowerIsCharged && teleportPowerIsCharged){
            return true;
        }
        return false;
    }


    public void TurnOffAllPulsingSprites(){
        for (int i = 0; i < 3; i++){
            if (i < numberOfSelectedPowers){
                powerBackground[i].SetActive(false);
            }
        }
    }


    /// <summary>
    /// Timers stop at 0. Explode and teleport do not count down while waiting for their target, so
    /// a pending power keeps its state.
    /// </summary>
    public void DecreaseTimers(int amount){
        for (int i = 0; i < numberOfSelectedPowers; i++){
           // Explode or Teleport power: if the player is currently using this power - it cannot discharge - this is realized separately in other methods
            if (powerType[i] == POWERS.EXPLODE){
                if (levelControl.powerState != LevelControl.PowerState.WAITING_FOR_PLAYER_TO_POINT_ON_POTION_TO_EXPLODE){
                    powerTimer[i] -= amount;
                    if (powerTimer[i] < 0){
                        powerTimer[i] = 0;
                    }
                }
            }
            else if (powerType[i] == POWERS.TELEPORT){ // TELEPORT
                if (levelControl.powerState != LevelControl.PowerState.WAITING_FOR_PLAYER_TO_POINT_ON_CARD_TO_SWAP){
                    powerTimer[i] -= amount;
                    if (powerTimer[i] < 0){
                        powerTimer[i] = 0;
                    }
                }
            }
            else{
                powerTimer[i] -= amount;
                if (powerTimer[i] < 0){
                    powerTimer[i] = 0;
                }
            }
            // as we just changed timer - we need to draw this - but just in case after other animation has finished
            StartCoroutine(UpdatePowersTextsAfterDelay(i, 0));
        }
    }


    /// <summary>
    /// Only one target-waiting state can exist at a time. Explode is skipped while teleport waits,
    /// and the reverse, leaving the skipped timer at zero. PotionCardClickedToExplode and
    /// CardClickedToTeleport call this again once the state clears.
    /// </summary>
    public void ActivatePowersIfTimersAreZero(ref float delay){
        float biggestDelay = 0;
        for (int i = 0; i < numberOfSelectedPowers; i++){
            if (powerTimer[i] == 0 && powers.IsPowerActive(powerType[i])){
                // Explode & Teleport. If these are flawed at this point we will miss a turn
                if (powerType[i] == POWERS.EXPLODE && levelControl.powerState == LevelControl.PowerState.WAITING_FOR_PLAYER_TO_POINT_ON_CARD_TO_SWAP){
                    continue;
                }
                else if (powerType[i] == POWERS.TELEPORT && levelControl.powerState == LevelControl.PowerState.WAITING_FOR_PLAYER_TO_POINT_ON_POTION_TO_EXPLODE){
                    continue;
                }
                // delay becomes the longest delay among the powers fired, not their sum.
                if (GetDelayAfterPowerIsActivatedBasedOnType(powerType[i]) > biggestDelay){
                    biggestDelay = GetDelayAfterPowerIsActivatedBasedOnType(powerType[i]);
                }
                ActivatePower(i, powerType[i], powerEffect[i]);
                // reload this power
                powerTimer[i] = powerRechargeTime[i];
                // as we just changed timer - we need to draw this
                StartCoroutine(UpdatePowersTextsAfterDelay(i, 0.4f));
            }
        }
        // pass the biggest power delay, so round manager can set timers after it has finished
        delay = biggestDelay;
    }


    public void UpdateTimers(){
        for (int i = 0; i < numberOfSelectedPowers; i++){
            StartCoroutine(UpdatePowersTextsAfterDelay(i, 0));
        }
    }


    /// <summary>
    /// Passive powers keep their text unchanged. Visibility is still re-evaluated because the power
    /// state may have changed during the delay.
    /// </summary>
    IEnumerator UpdatePowersTextsAfterDelay(int powerSelectionNumber, float delay){
        yield return new WaitForSeconds(delay);
        if (powers.IsPowerActive(powerType[powerSelectionNumber])){
            powerCountdownText[powerSelectionNumber].GetComponent<TextMesh>().text = powerTimer[powerSelectionNumber].ToString();
        }
        ShowOrHidePowerText(powerSelectionNumber);
    }


    void ShowAllPowerTexts(){
        for (int i = 0; i < numberOfSelectedPowers; i++){
            ShowOrHidePowerText(i);
        }
    }


    /// <summary>
    /// Slots beyond numberOfSelectedPowers are hidden too, so powerNumber must stay within the
    /// powerCountdownText array.
    /// </summary>
    public void ShowOrHidePowerText(int powerNumber){
        // we need to hide power text if power is passive
        // also we need to hide power text for explode in case if player clicked the power
        if (powerNumber < numberOfSelectedPowers){
            if (powers.IsPowerActive(powerType[powerNumber])){
                powerCountdownText[powerNumber].SetActive(true);
                // we need to hide power text for explode or teleport in case if player clicked the power
                if (powerType[powerNumber] == POWERS.EXPLODE && levelControl.powerState == LevelControl.PowerState.WAITING_FOR_PLAYER_TO_POINT_ON_POTION_TO_EXPLODE){
                    powerCountdownText[powerNumber].SetActive(false);
                }
                else if (powerType[powerNumber] == POWERS.TELEPORT && levelControl.powerState == LevelControl.PowerState.WAITING_FOR_PLAYER_TO_POINT_ON_CARD_TO_SWAP){
                    powerCountdownText[powerNumber].SetActive(false);
                }
            }
            else {   
                powerCountdownText[powerNumber].SetActive(false);
            }
        }
        else {
            powerCountdownText[powerNumber].SetActive(false);
        }
    }


    /// <summary>
    /// Pause the round waits after a power fires. Target-choosing and passive powers wait nothing
    /// here.
    /// </summary>
    float GetDelayAfterPowerIsActivatedBasedOnType(int type){
        switch (type){
            case POWERS.HEALTH: return 0.3f;
            case POWERS.DAMAGE_ALL_ENEMIES: return 0.3f;
            case POWERS.WEAPON_BUFF_PLAYER: return 0.3f;
            case POWERS.DEXTERITY_UP: return 0.0f;
            case POWERS.ALL_BONUS_CARDS_BUFF: return 0.3f;
            case POWERS.EXPLODE: return 0.0f;
            case POWERS.SWAP_CARDS: return 0.3f;
            case POWERS.BRIBE: return 0.2f;
            case POWERS.FREE_CARD: return 0.2f;
            case POWERS.GOLD: return 0.3f;
            case POWERS.HOLY_REBIRTH: return 0.0f;
            default: return 0.0f;
        }
    }


    /// <summary>
    /// Character and card array are re-read from logicData on every activation, so the helpers act
    /// on the current references.
    /// </summary>
    public void ActivatePower (int spriteNumber, int powerID, int powerEffectStrength){
        // sound
        SingletonMono<Sound>.Instance.PlayPowerSound(0);
        characterCardData = levelControl.logicData.characterCardData;
        cardsDataArray = levelControl.logicData.cardsDataArray;
        switch (powerID){
            case POWERS.HEALTH:
                ActivateHealthPower(spriteNumber, powerEffectStrength);
                break;
            case POWERS.DAMAGE_ALL_ENEMIES:
                ActivateDamageToAllCards(spriteNumber, powerEffectStrength);
                break;
            case POWERS.WEAPON_BUFF_PLAYER:
                ActivateCharacterWaeponBuff(spriteNumber, powerEffectStrength);
                break;
            case POWERS.DEXTERITY_UP:
                print("ERROR: this is passive power");
                break;
            case POWERS.ALL_BONUS_CARDS_BUFF:
                ActivateAllBonusCardsBuff(spriteNumber, powerEffectStrength);
                break;
            case POWERS.EXPLODE:
                ExplodePotionCard(spriteNumber, powerEffectStrength);
                break;
            case POWERS.SWAP_CARDS:
                GiveWeapon(spriteNumber, powerEffectStrength, "sword");
                break;
            case POWERS.BRIBE:
                GiveWeapon(spriteNumber, powerEffectStrength, "wand");
                break;
            case POWERS.FREE_CARD:
                Teleport(spriteNumber, powerEffectStrength);
                break;
            case POWERS.GOLD:
                StartCoroutine(GiveGold(0.0f, powerEffectStrength));
                break;
            default: break;
        }
    }


    /// <summary>
    /// 0.3 s separates the gold effect on the character from the gold increase and its animation.
    /// </summary>
    IEnumerator GiveGold(float delay, int powerEffectStrength){
        yield return new WaitForSeconds(delay);
        graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.GOLD_POWER_EFFECT));
        yield return new WaitForSeconds(0.3f);
        levelControl.logicData.IncreaseGoldAndCallGoldAnimation(powerEffectStrength, graphics, levelControl);
    }


    /// <summary>
    /// Health is capped at maxHealth. Poison is cured even when health is already full.
    /// </summary>
    void ActivateHealthPower(int spriteNumber, int powerEffectStrength)
    {
        if (characterCardData.health < characterCardData.maxHealth){
            characterCardData.health = Mathf.Min(characterCardData.maxHealth, characterCardData.health + powerEffectStrength);
        }
        // if poisoned character uses health potion he is healed from poison at the very same moment
        if (characterCardData.currentEffect == CardData.CardCurrentEffect.POISONED){
            characterCardData.currentEffect = CardData.CardCurrentEffect.NULL;
            graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.TURN_OFF_ALL_CONSTANT_EFFECTS));
        }
        // animation
        graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.HEALING_EFFECT, 0.2f));
        graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_INCREASE, 0.2f));
        graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_POWER, 0, powerSprite[spriteNumber], 0.2f));
    }

    
    /// <summary>
    /// Damage is clamped at 0. A card reaching 0 is turned into a bonus card instead of being
    /// removed.
    /// </summary>
    void ActivateDamageToAllCards(int spriteNumber, int powerEffectStrength)
    {
        {
            int lenght = levelControl.logicData.rowWidth;
            int width = levelControl.logicData.columnWidth;
            // Damage to all enemy cards
            for (int i = 0; i < lenght; i++){
                for (int j = 0; j < width; j++){
                    // ok, we will leave this protection (in case someone has taken this card somehow), will add debug message for not (to determine why this is happening)
                    if (cardsDataArray[i, j] != null){
                        if (cardsDataArray[i, j].cardType == CARDS.CardType.ENEMY){
                            // if this is a hidden spider we set it to zero, and then - when we try to add weapon to it - it will be replaced
                            if (cardsDataArray[i, j].cardSubType == CARDS.CardSubType.SPIDER && cardsDataArray[i, j].spiderIsHidden){
                                // Health set to 0 here means the hidden spider always ends at 0
                                // and is converted, whatever the power strength.
                                cardsDataArray[i, j].health = 0;
                            }
                            // animation call
                            graphics.ExecuteCardAnimationForThisCardData(cardsDataArray[i, j], new CardAnimationInstruction(CardGraphics.AnimationType.DAMAGE_POWER, 0, powerSprite[spriteNumber], 0.2f));
                            cardsDataArray[i, j].health = Mathf.Max(0, cardsDataArray[i, j].health - powerEffectStrength);
                            // its is either animation or not, depending on whether card is alive or not
                            if (cardsDataArray[i, j].health == 0){
                                // change card to bonus card
                                cards.ChangeCardDataOnReborn(cardsDataArray[i, j]); // This is needed to account treasure chest
                                // animation call
                                graphics.ExecuteCardAnimationForThisCardData(cardsDataArray[i, j], new CardAnimationInstruction(CardGraphics.AnimationType.CHANGED, 0.2f));
                            }
                            else{
                                // animation call
                                graphics.ExecuteCardAnimationForThisCardData(cardsDataArray[i, j], new CardAnimationInstruction(CardGraphics.AnimationType.RECIEVED_DAMAGE_AND_LIVED, 0.2f));
                                graphics.ExecuteCardAnimationForThisCardData(cardsDataArray[i, j], new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_DECREASE, 0.2f));
                            }
                        }
                    }
                    else{
                        Debug.Log("ERROR: card in card array should not be null at this point");
                    }
                }
            }
        }
    }


    /// <summary>
    /// Applies only when the weapon value is between 1 and 2 x maxHealth. Larger values stay
    /// untouched. Example: maxHealth 10, weapon 15, effect 8 gives 23, capped at 20.
    /// </summary>
    void ActivateCharacterWaeponBuff(int spriteNumber, int powerEffectStrength)
    {
        // animation call
        graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.WEAPON_BUFF_POWER, 0, powerSprite[spriteNumber], 0.2f));
        // character weapon buff - only if player already has any weapon
        if (characterCardData.mainWeaponAttackValue > 0 && characterCardData.mainWeaponAttackValue <= characterCardData.maxHealth * 2){ // ignore any buffs and poison (zero), and dont buff it more than x2
                // now we add buff
                characterCardData.mainWeaponAttackValue += powerEffectStrength;
                // limit - to not overwhelm with more than 2 x health
                if (characterCardData.mainWeaponAttackValue > characterCardData.maxHealth * 2){
                    characterCardData.mainWeaponAttackValue = characterCardData.maxHealth * 2;
                }
                // animation
                graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.ATTACK_TEXT_INCREASE, 0.2f));
        }
    }


    /// <summary>
    /// Only weapon and health cards gain bonus. The bonus has no upper cap here.
    /// </summary>
    void ActivateAllBonusCardsBuff(int spriteNumber, int powerEffectStrength)
    {
        {
            int lenght = levelControl.logicData.rowWidth;
            int width = levelControl.logicData.columnWidth;
            // Buff all bonus cards
            for (int i = 0; i < lenght; i++){
                for (int j = 0; j < width; j++){
                    // ok, we will leave this protection (in case someone has taken this card somehow), will add debug message for not (to determine why this is happening)
                    if (cardsDataArray[i, j] != null){
                        if (cardsDataArray[i, j].cardType == CARDS.CardType.WEAPON || cardsDataArray[i, j].cardType == CARDS.CardType.HEALTH){
                            // animation call
                            graphics.ExecuteCardAnimationForThisCardData(cardsDataArray[i, j], new CardAnimationInstruction(CardGraphics.AnimationType.BONUS_BUFF_POWER, 0, powerSprite[spriteNumber], 0.2f));
                            cardsDataArray[i, j].bonus += powerEffectStrength;
                            // animation call
                            graphics.ExecuteCardAnimationForThisCardData(cardsDataArray[i, j], new CardAnimationInstruction(CardGraphics.AnimationType.BONUS_TEXT_INCREASE, 0.2f));
                        }
                    }
                    else{
                        Debug.Log("ERROR: card in card array should not be null at this point");
                    }
                }
            }
        }
    }


    /// <summary>
    /// Strength is stored because the explosion happens later, when the player clicks a potion in
    /// PotionCardClickedToExplode.
    /// </summary>
    void ExplodePotionCard(int spriteNumber, int powerEffectStrength)
    {
        explodeBonusStrength = powerEffectStrength;
        // switch help to force player to click on potion card
        levelControl.powerState = LevelControl.PowerState.WAITING_FOR_PLAYER_TO_POINT_ON_POTION_TO_EXPLODE;
        // if teleport power is not charged - material will turn off - we want to keep it on
        if (!ReturnTrueIfExplosionPowerAndTeleportPowerAreSelectedAndCharged()){
            menuManager.powerTextShouldBeShown = true;
        }
        menuManager.ShowPowersMessageOrGoldAndPowers();
    }


    /// <summary>
    /// A health card explodes with its bonus value, and any other card with its health value.
    /// </summary>
    public void PotionCardClickedToExplode(CardData cardData){
        // which damage inflict on neighbours
        int bonusDamage = 0;
        if (cardData.cardType == CARDS.CardType.HEALTH){
            bonusDamage = cardData.bonus;
        }
        else {
            bonusDamage = cardData.health;
        }
        // we will use existing explosion mechanics - and then add extra damage to characters' neighbours, because otherwise we would have to copy whole explosion code
        levelControl.logicCollision.ExplodeCard(cardData, CARDS.CardSubType.BOMB, bonusDamage, explodeBonusStrength, 0f);
        // and now we set switch off
        levelControl.powerState = LevelControl.PowerState.NULL;
        menuManager.ShowPowersMessageOrGoldAndPowers();
        // turn on all timer texts after this delayed operation
        ShowAllPowerTexts();
        // other powers could have been waiting for this one to finish
        float delay = 0;
        // The delay is discarded because this runs outside the round's timing.
        ActivatePowersIfTimersAreZero(ref delay);
    }


    /// <summary>
    /// With no weapon, one is given. A blacksmith character with a weapon gets it added to a free
    /// slot. A usual weapon weaker than the effect is replaced. Special weapons are never replaced;
    /// only the animation plays.
    /// </summary>
    void GiveWeapon(int spriteNumber, int powerEffectStrength, string type)
    {
        // animation call
        graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.WEAPON_BUFF_POWER, 0, powerSprite[spriteNumber], 0.2f));
        bool playerHasUsualWeapon =
            characterCardData.weaponSubTypeInPosession == CARDS.CardSubType.SWORD1 ||
            characterCardData.weaponSubTypeInPosession == CARDS.CardSubType.SWORD2 ||
            characterCardData.weaponSubTypeInPosession == CARDS.CardSubType.WAND_FIRE ||
            characterCardData.weaponSubTypeInPosession == CARDS.CardSubType.WAND_ICE;
        if (characterCardData.mainWeaponAttackValue == 0){
            // give it
            characterCardData.mainWeaponAttackValue = powerEffectStrength;
            // animation call
            characterCardData.weaponSubTypeInPosession = GetWeaponSubType(type);
            graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.CHARACTER_RECIEVED_NEW_WEAPON, 0.2f));
            graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.ATTACK_TEXT_INCREASE, 0.2f));
        }
        else if (characterCardData.mainWeaponAttackValue > 0 && levelControl.logicData.characterCardData.cardSubType == CARDS.CardSubType.CHARACTER_BLACKSMITH){
            CARDS.CardSubType subType = GetWeaponSubType(type);
            levelControl.logicCollision.AddWeaponToWeaponArrayIfThereIsAnEmptySlot(subType, powerEffectStrength);
        }
        else if (characterCardData.mainWeaponAttackValue > 0 && playerHasUsualWeapon && characterCardData.mainWeaponAttackValue < powerEffectStrength){
            // give it
            characterCardData.mainWeaponAttackValue = powerEffectStrength;
            // animation call
            characterCardData.weaponSubTypeInPosession = GetWeaponSubType(type);
            graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.CHARACTER_RECIEVED_NEW_WEAPON, 0.2f));
            graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.ATTACK_TEXT_INCREASE, 0.2f));
        }
    }
 

    /// <summary>
    /// The wand draws two random values: 20% poisoned, then 0.8 x 0.5 = 40% ice and 40% fire.
    /// Unknown type strings give SWORD1.
    /// </summary>
    CARDS.CardSubType GetWeaponSubType(string type){ // function which returns random weapon sub type for the given weapon type
        CARDS.CardSubType subType = CARDS.CardSubType.SWORD1;
        if (type == "sword"){
            if (UnityEngine.Random.value < 0.2f){
                subType = CARDS.CardSubType.SWORD_POISONED;
            } else {
                subType = CARDS.CardSubType.SWORD1;
            }
        }
        else if (type == "wand"){
            if (UnityEngine.Random.value < 0.2f){
                subType = CARDS.CardSubType.WAND_POISONED;
            }
            else if (UnityEngine.Random.value < 0.5f) {
                subType = CARDS.CardSubType.WAND_ICE;
            }
            else {
                subType = CARDS.CardSubType.WAND_FIRE;
            }
        }
        return subType;
    }


    /// <summary>
    /// Only enters the waiting state. The swap happens in CardClickedToTeleport once a card is
    /// clicked.
    /// </summary>
    void Teleport(int spriteNumber, int powerEffectStrength){
        // switch help to force player to click on a card
        levelControl.powerState = LevelControl.PowerState.WAITING_FOR_PLAYER_TO_POINT_ON_CARD_TO_SWAP;
        // if explode power is not charged - material will turn off - we want to keep it on
        if (!ReturnTrueIfExplosionPowerAndTeleportPowerAreSelectedAndCharged()){
            menuManager.powerTextShouldBeShown = true;
        }
        menuManager.ShowPowersMessageOrGoldAndPowers();
    }


    public void CardClickedToTeleport(CardData card){
        // sound
        SingletonMono<Sound>.Instance.PlayTeleportSound(0);
        // Reference taken before the swap; its health sets the gold and the damage below.
        CardData characterCard = characterCardData;
        logicHelperMethods.SwapTwoCards(levelControl.logicData.characterCardData, card, 0f);
        if(levelControl.logicData.characterCardData.weaponSubTypeInPosession == CARDS.CardSubType.SWORD_OF_TELEPORTATION && levelControl.logicData.characterCardData.mainWeaponAttackValue > 0){
            SingletonMono<Sound>.Instance.PlayCoinSound(0);
            levelControl.logicData.IncreaseGoldAndCallGoldAnimation(characterCard.health, graphics, levelControl);
            // and now it also has weapon powers
            if(characterCard.cardType == CARDS.CardType.ENEMY){
                int initialHealth = characterCard.health; 
                // Integer half of health, at least 1, e.g. health 7 gives 3 and health 1 gives 1.
                int damage = Mathf.Max((initialHealth/2), 1);
                levelControl.logicCollision.DamageThisEnemyWithoutAnimation(characterCard, damage);
            }
        }
        // teleport mage on the map gets healed by each teleport
        CardData mageCard = GetPortalMageOnTheMapIfItExists();
        if (mageCard != null){
            HealTeleportingMage(mageCard);
        }
        // Cleared before re-checking timers so that an explode power skipped during the wait can
        // now fire.
        levelControl.powerState = LevelControl.PowerState.NULL;
        menuManager.ShowPowersMessageOrGoldAndPowers();
        // turn on all timer texts after this delayed operation
        ShowAllPowerTexts();
        // other powers could have been waiting for this one to finish
        float delay = 0;
        ActivatePowersIfTimersAreZero(ref delay);
    }


    /// <summary>
    /// Heals by a fixed 12 per teleport.
    /// </summary>
    void HealTeleportingMage(CardData mageCard){
        mageCard.health += 12;
        // animation
        graphics.ExecuteCardAnimationForThisCardData(mageCard, new CardAnimationInstruction(CardGraphics.AnimationType.HEALING_EFFECT, 0.2f));
        graphics.ExecuteCardAnimationForThisCardData(mageCard, new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_INCREASE, 0.2f));
    }


    /// <summary>
    /// Returns the first live teleport mage found from a random start, so with several mages each
    /// teleport may pick a different one. Returns null when none is found.
    /// </summary>
    CardData GetPortalMageOnTheMapIfItExists(){
        int lenght = levelControl.logicData.rowWidth;
        int width = levelControl.logicData.columnWidth;
        // start the search from a random card, so a random mage is found
        int startRow = UnityEngine.Random.Range(0, lenght);
        int startColumn = UnityEngine.Random.Range(0, width);
        for (int i = startRow; i < lenght + startRow; i++){
            for (int j = startColumn; j < width + startColumn; j++){
                int row = i;
                // Indices wrap around, e.g. width 3 with start column 2 visits columns 2, 0, 1, so
                // every cell is checked exactly once.
                int column = j;
                if (row >= lenght){
                    row -= lenght;
                }
                if (column >= width){
                    column -= width;
                }
                CardData cardData = levelControl.logicData.cardsDataArray[row, column];
                if (cardData.cardType == CARDS.CardType.ENEMY && cardData.cardSubType == CARDS.CardSubType.MAGE_TELEPORT && cardData.health > 0){
                    return cardData;
                }
            }
        }
        return null;
    }
}
