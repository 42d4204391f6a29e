/*
 * Drives the on-screen look of one card on the board: it turns a CardData into sprites, texts,
 * frames and particle effects, and plays timed animations for it. CreateOrRefreshVisuals rebuilds
 * the whole static appearance from the card's current data, while ExecuteAnimationInstruction maps
 * each AnimationType to a coroutine that waits the instruction's delay and then calls one small
 * show or draw helper. Mouse press and release are timed and forwarded to LevelControl as either a
 * click or a long press. Awake must find the "GameManager" object and its components, and
 * thisCardData must be set through InitialiseAndCreateVisuals, before anything else runs. Many
 * helpers read the shared blindness flag and character card in levelControl.logicData, so one
 * card's picture also depends on global game state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Sits on a card prefab. The public object, renderer and animator fields are wired in that prefab,
/// while the manager references are looked up at runtime in Awake.
/// </summary>
public class CardGraphics : MonoBehaviour
{
    // references by script

    public CardData thisCardData;
    /// <summary>
    /// Animator on the main camera, fetched in Awake. It receives only the two shake triggers
    /// "Explosion" and "Explosion2".
    /// </summary>
    Animator cameraAnimator; 

    // reference from object manager prefab

    public GameObject mainSpriteContainer;
    /// <summary>
    /// The visible picture's object. Its transform is handled through mainspriteTransform and its
    /// renderer through mainSpriteRenderer.
    /// </summary>
    public GameObject mainSpriteGameobject;
    /// <summary>
    /// Overlay for the CHARACTER_CACTUS card. ShowOrHideCactusEyes scales it to the main sprite
    /// size and turns it on only when health is low enough.
    /// </summary>
    public GameObject cactusEyesGameObject;
    /// <summary>
    /// Holds the most recently spawned portal animation, created by ShowProperSprite for PORTAL
    /// cards. CreateOrRefreshVisuals destroys it before redrawing, and the plain-sprite branch of
    /// ShowProperSprite destroys it too, so a card that stops being a portal loses the animation.
    /// </summary>
    GameObject portalGameObject;

    /// <summary>
    /// Scaled by the per-subtype sprite size and rotated by cardRotationInDegrees on every refresh.
    /// RotateMainSprite90DegreesCW also spins it.
    /// </summary>
    public Transform mainspriteTransform;

    public SpriteRenderer mainSpriteRenderer;
    /// <summary>
    /// Receives the triggers "SetIdle", "Hide", "Show" and "flicker", and the bool "CardIsHidden".
    /// Spider hiding and the invincible flicker both run through it.
    /// </summary>
    public Animator mainSpriteAnimator;

    /// <summary>
    /// Flame objects shown in place of the main sprite while a FIRE_TRAP is active. Every refresh
    /// and every ShowProperSprite call switches it off first, and ShowCorrectTrapSpikesOrFire turns
    /// it back on when needed.
    /// </summary>
    public GameObject trapFlameGroup;

    /// <summary>
    /// Also used as the parent for the portal animation, constant particle effects, healing effect
    /// and hit effects, so those follow the card when it moves.
    /// </summary>
    public GameObject objectForAnimations; // contains heart, skull, and text
    /// <summary>
    /// Receives "Appear", "AppearAtStart", "Die", "TakeDamage", "Reborn", "MouseOver", "Turn180"
    /// and the four "GotHitFrom..." triggers.
    /// </summary>
    public Animator objectForAnimationsAnimator; // script to change animation state, contains fade in animation

    /// <summary>
    /// One overlay shared by the spider web, the Cthulhu eye and the big eyes. Each refresh
    /// disables it before the enemy branches turn it back on for the matching subtype.
    /// </summary>
    public SpriteRenderer secondSpriteRenderer;
    /// <summary>
    /// Only ever switched off, inside TurnOffAllConstantEffects.
    /// </summary>
    public SpriteRenderer effectSquareSprite;
    /// <summary>
    /// Gets the Frame_main sprite in Awake. The ChangeFrameTo methods later swap its sprite and
    /// enabled flag, and the character branch of CreateOrRefreshVisuals enables it without
    /// resetting the sprite.
    /// </summary>
    public SpriteRenderer frameSpriteRenderer;
    public SpriteRenderer heartSpriteRenderer;
    /// <summary>
    /// Shown whenever thisCardIsElectric is set. The check sits outside the blindness test, so it
    /// also shows while the character is blind.
    /// </summary>
    public GameObject lightningSprite;

    // weapon graphics of main character

    public SpriteRenderer mainCharacterWeaponSpriteRenderer;
    /// <summary>
    /// Animator of the character's weapon badge. It receives "Appear", "ChangeToNonzero" and
    /// "ChangeToZero".
    /// </summary>
    public Animator weaponSpriteAnimator;

    /// <summary>
    /// Needs both a TextMesh and an Animator. The character shows "health/maxHealth" in it and
    /// other cards show health alone.
    /// </summary>
    public GameObject healthText;
    /// <summary>
    /// Shows the attack value of the weapon the character carries. ChangeAttackText hides it
    /// whenever that value is not above zero.
    /// </summary>
    public GameObject mainCharacterWeaponText;
    /// <summary>
    /// Shows the bonus value for HEALTH, WEAPON, COIN and some RARE_BONUS cards.
    /// </summary>
    public GameObject bonusText;

    public GameObject weaponObect;
    /// <summary>
    /// Root of the whole card. MoveTransform moves it in world space during grid moves.
    /// </summary>
    public Transform rootObjectTransform;

    public GameObject nameTextObject;
    /// <summary>
    /// Filled from the translation table by ShowOrHideNameText.
    /// </summary>
    public TextMesh NameTextMesh;

    public GameObject bombTimerTextObject;
    /// <summary>
    /// Shows a bomb or invincibility countdown as a row of dots, one dot per remaining step.
    /// </summary>
    public TextMesh bombTimerTextMesh;

    // references by scripts

    CARDS cards;
    /// <summary>
    /// Supplies logicData, which holds the blindness flag and the character card, and receives
    /// click and long-press events.
    /// </summary>
    public LevelControl levelControl;
    /// <summary>
    /// Gives the direction vector that points the Cthulhu and big-eye overlays at the character.
    /// </summary>
    public LogicHelperMethods logicHelperMethods;
    /// <summary>
    /// Provides the language ID, the translation table, character skin sprites and the weapon sell
    /// group.
    /// </summary>
    public MenuManager menuManager;
    /// <summary>
    /// Converts a row and column into a world position and gives the step distances used by the
    /// Move methods.
    /// </summary>
    public CardDimentions cardDimentions;
    public Graphics1 graphics1;


    /// <summary>
    /// Every value is a request that ExecuteAnimationInstruction turns into a delayed visual
    /// action. A value with no case in that switch, such as NULL, falls through without any effect.
    /// </summary>
    public enum AnimationType
    {
        NULL,
        /// <summary>
        /// Runs the full CreateOrRefreshVisuals rebuild after the instruction's delay.
        /// </summary>
        REFRESH_VISUALS,
        PORTAL_BLACK_TEXTURE,
        SHOW_PORTAL_MESSAGE,

        MARK_FRAME_DEFAULT,
        MARK_FRAME_CHARACTER,
        MARK_FRAME_QUED,
        MARK_FRAME_ENERGIZED_ON,
        MARK_FRAME_ENERGIZED_OFF,


        HIDE_HEALTH,
        SHOW_HEALTH,
        HEALTH_TEXT_INCREASE,
        HEALTH_TEXT_DECREASE,

        BONUS_TEXT_INCREASE,
        BONUS_TEXT_DECREASE,

        BOMB_SHOW_NEW_SPRITE,

        MAX_HEALTH_INCREASE,

        ATTACK_TEXT_INCREASE,
        ATTACK_TEXT_DECREASE,
        CHARACTER_RECIEVED_NEW_WEAPON, //shows weapon buble and and also disables the frame and creates a new sprite
        CHARACTER_RECIEVED_NEW_WEAPON_WITHOUT_APPEARING, //creates a new sprite and disables the weapon which was previously in character's posession
        CHARACTER_USED_WEAPON_AND_IT_REMAINED,
        CHARACTER_USED_WEAPON_AND_IT_BROKE,

        IMAGE_ROTATED_90_DEGREES, // for axes

        SHOW_CORRECT_TRAP_SPIKES_OR_FIRE,

        OPEN_CHEST,

        SPIDER_HIDE,
        SPIDER_SHOW,

        MOVE_CTHULHU_EYE,

        MOVE_BIG_EYES,

        CHANGE_MAIN_SPRITE_BY_MAKING_IT_SMALL_AND_LARGE, // for mage shuffle

        CHANGE_GHOST_SPRITE,

        LIGHNING_STRIKE,
        LIGHTNING_WHITE_FLICKER_EFFECT,

        HURRICANE_EFFECT,
        FIRE_STORM_EFFECT,
        HEALING_EFFECT,
        SUCKING_BLOOD,

        STEALING_GOLD,

        SWORD_SLASH_LEFT_TO_RIGHT_1,
        SWORD_ATTACK_FROM_ABOVE,
        MACE_COMMON,
        MACE_TO_RUBIES,
        FIRE_WAND_SHOOTING_EFFECT,
        ICE_WAND_SHOOTING_EFFECT,
        POISON_WAND_SHOOTING_EFFECT,
        HEALING_SHOOTING_EFFECT,
        FIRE_WAND_EXPLOSION_ON_HIT,
        ICE_WAND_EXPLOSION_ON_HIT,
        POISON_WAND_EXPLOSION_ON_HIT,
        FIRE_IMPLOSION,
        ICE_IMPLOSION,
        POISON_IMPLOSION,
        BOMB_EXPLOSION,
        ZOMBIE_EXPLOSION,
        GOOD_BOMB_EXPLOSION,
        POISON_BOMB_EXPLOSION,
        DYNAMITE_EXPLOSION,

        ROTATING_TRAP_DIRECTIONAL_FIRE,

        SWITCH_TO_POISON_CONSTANT_EFFECT,
        SWITCH_TO_HEALING_CONSTANT_EFFECT,
        SWITCH_TO_BURNING_CONSTANT_EFFECT,
        SWITCH_TO_INVINCIBLE_CONSTANT_EFFECT,
        TURN_OFF_ALL_CONSTANT_EFFECTS,

        POISON_HIT,
        FIRE_HIT,

        ORE_EFFECT,
        ORE_B_EFFECT,
        /// <summary>
        /// Picks an ORE sprite from oreStage after the delay. The ORE_B value below does the same
        /// with the ORE_B sprites.
        /// </summary>
        DRAW_ORE_BASED_ON_STAGE,
        DRAW_ORE_B_BASED_ON_STAGE,

        REDRAW_GOBLIN_SPRITE,
        REDRAW_CHARACTER_CACTUS_SPRITE,

        PHOENIX_EFFECT,

        CACTUS_SPIKE,

        WATER_SHOOTING_EFFECT,
        WATER_EXPLOSION,
        WATER_FIRE_OFF,

        SHOW_PROPER_SPRITE,

        HEALTH_POWER,
        DAMAGE_POWER,
        WEAPON_BUFF_POWER,
        BONUS_BUFF_POWER,

        ARROW_TRAIL_FROM_CHARACTER_TO_TARGET,
        BOMB_TRAIL_FROM_CHARACTER_TO_TARGET,

        ARROW_HIT,

        //movement related

        MOVED,

        /// <summary>
        /// LIVED plays the damage reaction. DIED plays the death animation and takes the card out
        /// of the shared card object list without destroying it.
        /// </summary>
        RECIEVED_DAMAGE_AND_LIVED,
        RECIEVED_DAMAGE_AND_DIED,
        CHANGED,
        GOT_HIT,
        SHOW_FIRE_SHIELD,
        SHOW_POISON_SHIELD,
        SHOW_BOMB_SHIELD,
        DAMAGE_FROM_SHIELD,

        GOLD_POWER_EFFECT,

        /// <summary>
        /// Reruns only the dot countdown logic, without touching the main sprite.
        /// </summary>
        REFRESH_OR_HIDE_BOMB_DOT_TIMER
    }

    /// <summary>
    /// Lets WaitAndExecuteNoParametersMethod run any void method of this class after a delay.
    /// </summary>
    private delegate void NoParametersDelegate();
    /// <summary>
    /// Same idea for helpers that act on a text object, such as ShowTextChangeAnimation.
    /// </summary>
    private delegate void GameObjectParameterDelegate(GameObject gameObject);


    /// <summary>
    /// Each of these three fields is the running looping effect of one kind, or null when none
    /// runs. The Start methods spawn one only while the field is null, so repeated starts don't
    /// stack copies, and TurnOffAllConstantEffects destroys them and sets the fields back to null.
    /// </summary>
    private GameObject healingConstantparticleGameObject;
    private GameObject poisonConstantparticleGameObject;
    private GameObject fireConstantparticleGameObject;

    // a press shorter than this is a tap, a longer one a long press
    private const float longPressSeconds = 0.5f;
    /// <summary>
    /// Set in OnMouseDown and read in OnMouseUp to tell a tap from a long press.
    /// </summary>
    private float pressStartTime;


    /// <summary>
    /// Every manager lookup goes through GameObject.Find("GameManager"). If that object is missing,
    /// Find returns null and the GetComponent call throws, so the scene must contain it before any
    /// card is spawned. Camera.main likewise needs a camera tagged MainCamera.
    /// </summary>
    void Awake()
    {
        // The frame sprite is loaded once here. Later frame changes replace it, and nothing in
        // this class reloads Frame_main.
        frameSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Objects/Frame_main");

        menuManager = GameObject.Find("GameManager").GetComponent<MenuManager>();
        graphics1 = GameObject.Find("GameManager").GetComponent<Graphics1>();
        cardDimentions = GameObject.Find("GameManager").GetComponent<CardDimentions>();
        levelControl = GameObject.Find("GameManager").GetComponent<LevelControl>();
        logicHelperMethods = GameObject.Find("GameManager").GetComponent<LogicHelperMethods>();

        // Only used for the two shake triggers.
        cameraAnimator = Camera.main.GetComponent<Animator>();

        cards = GameObject.Find("GameManager").GetComponent<CARDS>();

        // Cleared explicitly so the first Start call of each constant effect always spawns one.
        healingConstantparticleGameObject = null;
        poisonConstantparticleGameObject = null;
        fireConstantparticleGameObject = null;
    }

    /// <summary>
    /// Unity calls this when the pointer goes down over this object's collider, so the card prefab
    /// needs a collider for clicks to reach LevelControl.
    /// </summary>
    void OnMouseDown()
    {
        pressStartTime = Time.time;
    }

    void OnMouseUp()
    {
        // Time.time is scaled game time. For example, a press at 10.0 s released at 10.3 s gives
        // 0.3, below 0.5, so it counts as a click, while a release at 10.6 s counts as a long
        // press.
        if (Time.time - pressStartTime < longPressSeconds)
        {
            levelControl.ProcessClickedCard(thisCardData);
        }
        else
        {
            levelControl.ProcessLongPress(thisCardData);
        }
    }

    /// <summary>
    /// Must run before any other public method, since nearly every helper reads thisCardData.
    /// </summary>
    public void InitialiseAndCreateVisuals(CardData cardData)
    {
        thisCardData = cardData;
        // Draws the full look at once. Appearance animations are started separately through the
        // Appear methods.
        CreateOrRefreshVisuals();
    }

    /// <summary>
    /// Puts the card back into a known base state (sprite visible, flames off, overlays and texts
    /// hidden), then turns on what the card type needs. It is safe to call again after any data
    /// change, because every element it touches is first reset.
    /// </summary>
    public void CreateOrRefreshVisuals() // only visuals, no animations
    {
        //basic

        if (!mainspriteTransform.gameObject.activeSelf)
        {
            // The main sprite object may have been switched off by an earlier state, so it is
            // reactivated before the sprite is chosen.
            mainspriteTransform.gameObject.SetActive(true);
        }

        // Re-enabled because an active FIRE_TRAP hides this renderer and shows the flames instead.
        mainSpriteRenderer.enabled = true;

        // Flames start hidden. ShowProperSprite, through ShowCorrectTrapSpikesOrFire, shows them
        // again for an active fire trap.
        if (trapFlameGroup.activeSelf)
        {
            trapFlameGroup.SetActive(false);
        }

        // Name and countdown texts are refreshed first because they don't depend on the sprite
        // steps below.
        ShowOrHideBombText();

        ShowOrHideNameText();

        // Removes the previous portal before ShowProperSprite can spawn a fresh one, so repeated
        // refreshes of a portal card don't pile up animations.
        Destroy(portalGameObject);
        TurnOffAllConstantEffects(); // this is for portal
        // After the clear above, only the looping effect that matches currentEffect is restarted.
        // Any other effect value leaves the card with none.
        switch (thisCardData.currentEffect)
        {
            case CardData.CardCurrentEffect.HEALING:
                TurnOffAllConstantEffects();
                StartConstantHealingEffect();
                break;
            case CardData.CardCurrentEffect.POISONED:
                TurnOffAllConstantEffects();
                StartConstantPoisonEffect();
                break;
            case CardData.CardCurrentEffect.BURNING:
                TurnOffAllConstantEffects();
                StartConstantFireEffect();
                break;
            case CardData.CardCurrentEffect.INVINCIBLE:
                TurnOffAllConstantEffects();
                StartConstantInvincibleEffect();
                break;
        }


        mainSpriteRenderer.material = SingletonMono<PrefabAndTextureHolder>.Instance.GetStandardMaterial(); // turning off possible lightning flicker

        // Chooses the sprite before scaling, so scale and rotation apply to the final picture.
        ShowProperSprite();

        // Blind non-character cards keep scale 1 so the question-mark sprite isn't resized by
        // another subtype's size.
        float size = 1f;
        if (levelControl.logicData.characterIsBlind == false) size = cards.GetCardMainSpriteSize(thisCardData.cardSubType);
        mainspriteTransform.localScale = new Vector3(size, size, 1);
        // Also clears the "CardIsHidden" bool, so a hidden spider is shown again unless the spider
        // branch below hides it once more.
        SetCardAnimationIdle();

        // Blind non-character cards are drawn upright. Other cards take their stored rotation,
        // such as a rotated axe card.
        if (levelControl.logicData.characterIsBlind == true && thisCardData.cardType != CARDS.CardType.CHARACTER)
            mainspriteTransform.localEulerAngles = new Vector3(0, 0, 0);
        else mainspriteTransform.localEulerAngles = new Vector3(0, 0, thisCardData.cardRotationInDegrees); // for old logic

        // Values are written before the texts are hidden, so any text the type branches re-enable
        // already shows the right number.
        healthText.GetComponent<TextMesh>().text = thisCardData.health.ToString();
        bonusText.GetComponent<TextMesh>().text = thisCardData.bonus.ToString();

        // Everything optional is hidden here. The character and type branches below turn back on
        // only what each card needs.
        secondSpriteRenderer.enabled = false;
        healthText.SetActive(false);
        bonusText.SetActive(false);
        heartSpriteRenderer.enabled = false;
        mainCharacterWeaponText.SetActive(false);
        mainCharacterWeaponSpriteRenderer.enabled = false;
        frameSpriteRenderer.enabled = false;

        // character

        if (thisCardData.cardType == CARDS.CardType.CHARACTER)
        {
            // The character shows current over maximum health, for example health 7 and maxHealth
            // 10 give "7/10".
            healthText.GetComponent<TextMesh>().text = (thisCardData.health.ToString() + "/" + thisCardData.maxHealth);
            healthText.SetActive(true);
            heartSpriteRenderer.enabled = true;
            // A character with no usable weapon (attack 0 or less) shows no badge. Note that
            // ShowNewWeapon fires the badge's "Appear" trigger on every refresh.
            if (thisCardData.mainWeaponAttackValue > 0)
            {
                ShowNewWeapon();
            }
            // The character always has its frame on, whatever sprite the frame currently holds.
            frameSpriteRenderer.enabled = true;
        }


        // other cards

        if (levelControl.logicData.characterIsBlind == false && thisCardData.cardType != CARDS.CardType.CHARACTER)
        {
            // all other cards

            switch (thisCardData.cardType)
            {
                // Enemies show health with a heart. The subtype checks below then add overlays or
                // hide the texts.
                case CARDS.CardType.ENEMY:

                    healthText.SetActive(true);
                    heartSpriteRenderer.enabled = true;

                    if (thisCardData.cardSubType == CARDS.CardSubType.SPIDER)
                    {
                        // Spiders get their own material and a web drawn on the overlay renderer.
                        mainSpriteRenderer.material = SingletonMono<PrefabAndTextureHolder>.Instance.GetSpiderMaterial();
                        secondSpriteRenderer.enabled = true;
                        secondSpriteRenderer.sprite = SingletonMono<PrefabAndTextureHolder>.Instance.GetWebSprite();

                        // A hidden spider shows "0" health and sends a SPIDER_HIDE request with a
                        // 0.5 s delay, so "Hide" fires through a coroutine after the idle trigger
                        // sent above.
                        if (thisCardData.spiderIsHidden == true)
                        {
                            ExecuteAnimationInstruction(new CardAnimationInstruction(AnimationType.SPIDER_HIDE, 0.5f));
                            healthText.GetComponent<TextMesh>().text = "0";
                        }
                    }

                    if (thisCardData.cardSubType == CARDS.CardSubType.CTHULHU)
                    {
                        DrawOrUpdateCthulhuEye();
                    }

                    if (thisCardData.cardSubType == CARDS.CardSubType.EYE_BIG)
                    {
                        DrawOrUpdateBigEyeEyes();
                    }

                    // A mimic chest hides its health, bonus, weapon text and heart so it doesn't
                    // read as an enemy.
                    if (thisCardData.cardSubType == CARDS.CardSubType.MIMIC_CHEST)
                    {
                        healthText.SetActive(false);
                        bonusText.SetActive(false);
                        mainCharacterWeaponText.SetActive(false);
                        heartSpriteRenderer.enabled = false;
                    }

                    break;

                case CARDS.CardType.TRAP:

                    // Traps show their health text, except the two blindness potion subtypes.
                    if ((thisCardData.cardSubType != CARDS.CardSubType.BLINDNESS_POTION_BIG && thisCardData.cardSubType != CARDS.CardSubType.BLINDNESS_POTION_SMALL))
                    {
                        healthText.SetActive(true);
                    }


                    // Cards in BombsList draw the sprite that matches their current timer.
                    if (cards.BombsList.Contains(thisCardData.cardSubType))
                    {
                        ShowNewBombSprite(); // all bombs
                    }

                    break;

                case CARDS.CardType.HEALTH:

                    bonusText.SetActive(true);

                    // HEALTH_OVER_LIMIT turns off the bonus text that the line above just turned
                    // on.
                    if (thisCardData.cardSubType == CARDS.CardSubType.HEALTH_OVER_LIMIT)
                    {
                        bonusText.SetActive(false);
                    }

                    break;

                case CARDS.CardType.WEAPON:
                    bonusText.SetActive(true);
                    break;

                case CARDS.CardType.COIN:
                    bonusText.SetActive(true);
                    break;


                case CARDS.CardType.MAX_HEALTH_INCREASE:
                    //nothing
                    break;

                case CARDS.CardType.RARE_BONUS:
                    // Among rare bonus cards, only ORE and RUBY show a bonus number.
                    if (thisCardData.cardSubType == CARDS.CardSubType.ORE
                     || thisCardData.cardSubType == CARDS.CardSubType.RUBY)
                    {
                        bonusText.SetActive(true);
                    }

                    break;

            }
        }

        // Electric cards show the lightning overlay. This runs for every card, blind or not.
        if (thisCardData.thisCardIsElectric == true)
        {
            lightningSprite.SetActive(true);
        }
        else lightningSprite.SetActive(false);

    }

    /// <summary>
    /// Decides whether the dot countdown shows, and with which value. It shows for any card in
    /// BombsList (even while blind), for the character holding a weapon from
    /// grenadierExplodingWeaponList with attack above 0 while not blind, and for the invincible
    /// character while invincibleTimer is above 0. Several weapon and effect helpers call it so the
    /// dots follow such changes.
    /// </summary>
    private void ShowOrHideBombText()
    {
        bool circumstances = (cards.BombsList.Contains(thisCardData.cardSubType));
        circumstances = circumstances || (thisCardData == levelControl.logicData.characterCardData && cards.grenadierExplodingWeaponList.Contains(thisCardData.weaponSubTypeInPosession) && thisCardData.mainWeaponAttackValue > 0 && levelControl.logicData.characterIsBlind == false);
        circumstances = circumstances || (thisCardData == levelControl.logicData.characterCardData && thisCardData.currentEffect == CardData.CardCurrentEffect.INVINCIBLE && thisCardData.invincibleTimer > 0);

        if (circumstances)
        {
            bombTimerTextObject.SetActive(true);
            // The bomb timer is the default value, shown in grey.
            int value = thisCardData.bombTimer;

            bombTimerTextMesh.color = new Color(0.6431373f, 0.6431373f, 0.6431373f);
            // An invincible character shows invincibleTimer in a different colour instead. This
            // check skips the timer test, so a character that qualified through the weapon rule
            // while invincible shows the invincible count.
            if (thisCardData == levelControl.logicData.characterCardData && thisCardData.currentEffect == CardData.CardCurrentEffect.INVINCIBLE)
            {
                value = thisCardData.invincibleTimer;
                bombTimerTextMesh.color = new Color(0.7764706f, 0.3647059f, 1f);
            }

            // Values 1 to 6 become that many dots, for example 4 gives "....". Any other value,
            // such as 0 or 7, leaves the text empty while the object stays active.
            bombTimerTextMesh.text = string.Empty;
            if (value == 6)
                bombTimerTextMesh.text = "......";
            if (value == 5)
                bombTimerTextMesh.text = ".....";
            if (value == 4)
                bombTimerTextMesh.text = "....";
            if (value == 3)
                bombTimerTextMesh.text = "...";
            if (value == 2)
                bombTimerTextMesh.text = "..";
            if (value == 1)
                bombTimerTextMesh.text = ".";

        }
        else
        {
            // Hidden whenever none of the three cases hold.
            bombTimerTextObject.SetActive(false);
        }
    }

    /// <summary>
    /// While the character can see and data3 is nonzero, this writes the card's translated name.
    /// When data3 is zero the name object is left as it was. Blindness always hides the name.
    /// </summary>
    private void ShowOrHideNameText()
    {
        if (!levelControl.logicData.characterIsBlind)
        {
            int languageID = menuManager.gameAndCharacterData.languageID;
            // data3 is read as a number, and nonzero turns names on.
            if ((int)menuManager.gameAndCharacterData.data3 != 0)
            {
                nameTextObject.SetActive(false);
                string name = thisCardData.cardSubType.ToString();
                // The subtype's enum name is the lookup key. The returned ID picks the row of
                // translationsArray and languageID picks the column.
                int IDBasedOnName = menuManager.translationData.GetIDBasedOnThisName(name);
                // These five language IDs get wider line spacing (0.9) and every other language
                // gets 0.47.
                if (languageID == 19 || languageID == 20 || languageID == 18 || languageID == 21 || languageID == 22) NameTextMesh.lineSpacing = 0.9f;
                else NameTextMesh.lineSpacing = 0.47f;
                NameTextMesh.text = menuManager.translationData.translationsArray[IDBasedOnName, languageID];
                // The object is disabled while the text changes and enabled again afterwards.
                nameTextObject.SetActive(true);
                if (thisCardData.cardType == CARDS.CardType.CHARACTER)
                {
                    // The character's name gets its own tint, and every other card's name is
                    // white.
                    NameTextMesh.color = new Color(1, 0.835f, 0.506f, 1.0f);
                }
                else NameTextMesh.color = new Color(1, 1, 1, 1);
            }
        }
        else
        {
            nameTextObject.SetActive(false);
        }
    }

    /// <summary>
    /// Picks the main sprite. Blind non-character cards show a question sign. The character shows
    /// its skin. Subtypes whose picture depends on state delegate to their draw helpers. Every
    /// other card loads "Textures/Cards/" plus the subtype enum name, so the file name must match
    /// that name exactly.
    /// </summary>
    public void ShowProperSprite()
    {
        // Flames start hidden so only an active fire trap, through the trap branch, shows them.
        trapFlameGroup.SetActive(false);

        if (levelControl.logicData.characterIsBlind == true && thisCardData.cardType != CARDS.CardType.CHARACTER)
        {
            mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/BLIND_QUESTION_SIGN");
        }
        else
        {
            // Cactus eyes are evaluated only in this branch, so while the character is blind they
            // keep their last state.
            ShowOrHideCactusEyes();

            if (thisCardData.cardType == CARDS.CardType.CHARACTER)
            {
                // The skin comes from the character card held in logicData, not from thisCardData.
                mainSpriteRenderer.sprite = menuManager.GetSkinSpriteFromCharacterSubType(levelControl.logicData.characterCardData.cardSubType);
            }
            else
            {

                if (thisCardData.cardSubType == CARDS.CardSubType.GHOST || thisCardData.cardSubType == CARDS.CardSubType.GHOST_OLD)
                {
                    // The base ghost sprite is loaded first, then ChangeGhostSprite may swap it
                    // for the transparent one according to the card's age.
                    mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/" + thisCardData.cardSubType);
                    ChangeGhostSprite();
                }

                else if (thisCardData.cardSubType == CARDS.CardSubType.FOLDING_SPIKES || thisCardData.cardSubType == CARDS.CardSubType.FOLDING_SPIKES_POISONED || thisCardData.cardSubType == CARDS.CardSubType.FOLDING_SPIKES_POISONED_PURPLE || thisCardData.cardSubType == CARDS.CardSubType.FOLDING_SPIKES_ELECTRIC || thisCardData.cardSubType == CARDS.CardSubType.FIRE_TRAP)
                {
                    ShowCorrectTrapSpikesOrFire();
                }

                else if (thisCardData.cardSubType == CARDS.CardSubType.ORE)
                {
                    DrawOreBasedOnStage();
                }

                else if (thisCardData.cardSubType == CARDS.CardSubType.GOBLIN)
                {
                    // For a goblin with no health left, that helper returns at once and the
                    // previous sprite stays.
                    DrawGoblinBasedOnRobberies();
                }

                else if (thisCardData.cardSubType == CARDS.CardSubType.PORTAL)
                {
                    // A portal gets its still sprite plus an animated object parented under
                    // objectForAnimations with the prefab's own rotation. The local z of -0.1 puts
                    // it just in front of the card.
                    mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/" + thisCardData.cardSubType);
                    GameObject portalAnimationPrefab = SingletonMono<PrefabAndTextureHolder>.Instance.GetPortalObject();
                    Quaternion portalRotation = portalAnimationPrefab.GetComponent<Transform>().rotation;
                    Vector3 portalPos = new Vector3(0, 0, 0);
                    Transform portalTransform = objectForAnimations.GetComponent<Transform>();
                    portalGameObject = Instantiate(portalAnimationPrefab, portalPos, portalRotation, portalTransform);
                    portalGameObject.GetComponent<Transform>().localPosition = new Vector3(0, 0, -0.1f);
                }

                else
                {
                    mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/" + thisCardData.cardSubType);
                    // Drawing a plain sprite also removes any leftover portal, for example after a
                    // portal card has changed subtype.
                    Destroy(portalGameObject);
                }


            }
        }
    }

    /// <summary>
    /// Spawns the shield-hit effect at cardData's cell after the delay, so the position is read
    /// when the effect fires. The -1 z shift goes the same way the code elsewhere uses to bring
    /// effects to the front.
    /// </summary>
    private IEnumerator DamageFromShield(float delay, CardData cardData)
    {
        yield return new WaitForSeconds(delay);
        Vector3 pos = cardDimentions.GetCardPositionDependingOnRowAndColumn(cardData.row, cardData.column);
        pos -= new Vector3(0, 0, 1);
        Instantiate(SingletonMono<PrefabAndTextureHolder>.Instance.GetDamageFromShield(), pos, Quaternion.identity);
    }

    /// <summary>
    /// Uses a fixed world position (1, 2.37, -4) instead of this card's cell, and reuses the goblin
    /// stealing prefab turned 90 degrees.
    /// </summary>
    private void ShowGoldPowerEffect()
    {
        Vector3 pos = new Vector3(1, 2.37f, -4);
        GameObject gObj = Instantiate(SingletonMono<PrefabAndTextureHolder>.Instance.GetGoblinStealingEffect(), pos, Quaternion.identity);
        gObj.GetComponent<Transform>().localEulerAngles = new Vector3(0, 0, 90);
    }

    /// <summary>
    /// Each shield appears on the character's cell, whichever card received the instruction.
    /// </summary>
    private void ShowFireShield()
    {
        Vector3 pos = cardDimentions.GetCardPositionDependingOnRowAndColumn(levelControl.logicData.characterCardData.row, levelControl.logicData.characterCardData.column);
        pos -= new Vector3(0, 0, 1);
        Instantiate(SingletonMono<PrefabAndTextureHolder>.Instance.GetFireShield(), pos, Quaternion.identity);
    }
    private void ShowPoisonShield()
    {
        Vector3 pos = cardDimentions.GetCardPositionDependingOnRowAndColumn(levelControl.logicData.characterCardData.row, levelControl.logicData.characterCardData.column);
        pos -= new Vector3(0, 0, 1);
        Instantiate(SingletonMono<PrefabAndTextureHolder>.Instance.GetPoisonShield(), pos, Quaternion.identity);
    }
    private void ShowBombShield()
    {
        Vector3 pos = cardDimentions.GetCardPositionDependingOnRowAndColumn(levelControl.logicData.characterCardData.row, levelControl.logicData.characterCardData.column);
        pos -= new Vector3(0, 0, 1);
        Instantiate(SingletonMono<PrefabAndTextureHolder>.Instance.GetBombShield(), pos, Quaternion.identity);
    }

    /// <summary>
    /// Points the Cthulhu eye toward the character by moving the overlay 0.05 along the direction
    /// vector. For example, a vector of (1, 0, 0) puts it at local (0.05, 0, -0.06). Without a
    /// character card the eye is drawn but not moved, and blindness hides it.
    /// </summary>
    private void DrawOrUpdateCthulhuEye()
    {
        if (!levelControl.logicData.characterIsBlind)
        {
            secondSpriteRenderer.enabled = true;
            secondSpriteRenderer.sprite = SingletonMono<PrefabAndTextureHolder>.Instance.GetEyeSprite();
            if (levelControl.logicData.characterCardData != null)
            {
                Vector3 vector = logicHelperMethods.GetNormalVector3FromCard1ToCard2(thisCardData, levelControl.logicData.characterCardData);
                secondSpriteRenderer.gameObject.GetComponent<Transform>().localPosition = vector * 0.05f + new Vector3(0, 0, -0.06f);
            }
        }
        else
        {
            secondSpriteRenderer.enabled = false;
        }
    }

    /// <summary>
    /// Same idea for big eyes with a smaller reach of 0.018 and a base offset of 0.02 right and up.
    /// For example, a vector of (0, 1, 0) gives local (0.02, 0.038, -0.06).
    /// </summary>
    private void DrawOrUpdateBigEyeEyes()
    {
        if (!levelControl.logicData.characterIsBlind)
        {
            secondSpriteRenderer.enabled = true;
            secondSpriteRenderer.sprite = SingletonMono<PrefabAndTextureHolder>.Instance.GetEyesSprite();
            if (levelControl.logicData.characterCardData != null)
            {
                Vector3 vector = logicHelperMethods.GetNormalVector3FromCard1ToCard2(thisCardData, levelControl.logicData.characterCardData);
                secondSpriteRenderer.gameObject.GetComponent<Transform>().localPosition = vector * 0.018f + new Vector3(0.02f, 0.02f, -0.06f);
            }
        }
        else secondSpriteRenderer.enabled = false;
    }

    /// <summary>
    /// Reloads the picture straight from the subtype name, with default scale and no rotation. It
    /// skips the blindness test and the special per-state draw helpers that ShowProperSprite uses.
    /// </summary>
    public void ChangeMainSprite()
    {
        float size = cards.GetCardMainSpriteSize(thisCardData.cardSubType);
        mainspriteTransform.localScale = new Vector3(size, size, 1);
        mainspriteTransform.localEulerAngles = new Vector3(0, 0, 0);
        mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/" + thisCardData.cardSubType);
    }

    //animation part

    public void StopAllCoroutinesOfThisCard()
    {
        // Cancels every pending delayed action of this card, including a move still in progress,
        // which then leaves the root transform partway along its path.
        StopAllCoroutines();
    }

    /// <summary>
    /// Schedules the "Appear" trigger after timeToWait seconds.
    /// </summary>
    public void AnimateCardAppearingWithDelay(float timeToWait)
    {
        StartCoroutine(WaitAndExecuteNoParametersMethod(timeToWait, ShowAppearAnimation));
    }

    public void ShowAppearAnimation()
    {
        objectForAnimationsAnimator.SetTrigger("Appear");
    }

    public void ShowAppearAnimationAtStart()
    {
        // A separate trigger that the animator controller uses for cards placed when the level
        // starts.
        objectForAnimationsAnimator.SetTrigger("AppearAtStart");
    }

    //methods

    private IEnumerator WaitAndExecuteNoParametersMethod(float delay, NoParametersDelegate noParametersMethod)
    {
        // WaitForSeconds counts scaled time. If the card's object is destroyed or deactivated
        // first, the coroutine stops and the method is never called.
        yield return new WaitForSeconds(delay);
        noParametersMethod();
    }

    /// <summary>
    /// Same delayed call for helpers that act on a given object, such as a text to animate.
    /// </summary>
    private IEnumerator WaitAndExecuteGameObjectParameterMethod(float delay, GameObject gameObject, GameObjectParameterDelegate gameObjectParameterMethod)
    {
        yield return new WaitForSeconds(delay);
        gameObjectParameterMethod(gameObject);
    }

    /// <summary>
    /// Slides the root toward endPos at speed units per second until it is within 0.01, then snaps
    /// it there exactly. For example, a distance of 1.0 at speed 4.3 takes about 0.23 s, about
    /// 0.072 per frame at 60 fps.
    /// </summary>
    private IEnumerator MoveTransform(Vector3 endPos, float speed)
    {
        while ((rootObjectTransform.position - endPos).magnitude > 0.01f)
        {
            rootObjectTransform.position = (Vector3.MoveTowards(rootObjectTransform.position,
                                                    endPos, speed * Time.deltaTime));
            yield return null;
        }
        rootObjectTransform.position = endPos; //set the position for the last time
    }

    /// <summary>
    /// Blind and character cards skip this entirely. Otherwise the sprite jumps 90 degrees
    /// counterclockwise of its stored rotation and then turns clockwise back to it over several
    /// frames.
    /// </summary>
    private IEnumerator RotateMainSprite90DegreesCW(float speed)
    {
        if (!levelControl.logicData.characterIsBlind && thisCardData.cardType != CARDS.CardType.CHARACTER)
        {
            mainspriteTransform.localEulerAngles = new Vector3(0, 0, thisCardData.cardRotationInDegrees + 90);
            Vector3 endRotation = new Vector3(0, 0, thisCardData.cardRotationInDegrees);
            if (endRotation.z < 0)
            {
                endRotation = new Vector3(0, 0, 360) + endRotation;
            }

            int totalRotation = 0;
            while (totalRotation < 90)
            {
                // The per-frame step is 300 degrees per second cut to an integer and at least 1
                // degree. For example, a frame time of 1/60 s gives 5 degrees and so 18 frames,
                // while a tiny frame time truncates to 0 and becomes 1.
                int rotationThisUpdate = Mathf.Min(-1, (int)((-300) * Time.deltaTime));
                totalRotation += -1 * rotationThisUpdate;
                mainspriteTransform.Rotate(new Vector3(0, 0, rotationThisUpdate));
                yield return null;
            }
            // Steps can overshoot 90 in total (for example 13 steps of 7 add up to 91), so the
            // exact stored rotation is set at the end.
            mainspriteTransform.localEulerAngles = new Vector3(0, 0, thisCardData.cardRotationInDegrees);
        }
    }

    /// <summary>
    /// Central dispatcher for everything other code asks this card to show. Most cases start a
    /// coroutine that waits instruction.delay and then calls one helper. Each case reads only the
    /// instruction fields it needs: delay, direction, cardData1, cardData2, row,
    /// particleTravelTime, powerGameObject or textCode.
    /// </summary>
    public void ExecuteAnimationInstruction(CardAnimationInstruction animationInstruction)
    {
        switch (animationInstruction.animationType)
        {

            //frame

            case (AnimationType.MARK_FRAME_DEFAULT):
                // These five frame values produce no change here. The frame is switched through
                // the public ChangeFrameTo methods and RefreshFrameColor.
                break;
            case (AnimationType.MARK_FRAME_CHARACTER):
                break;
            case (AnimationType.MARK_FRAME_QUED):
                break;
            case (AnimationType.MARK_FRAME_ENERGIZED_ON):
                break;
            case (AnimationType.MARK_FRAME_ENERGIZED_OFF):
                break;

            // Runs at once and ignores the delay. Subtypes other than the three chest kinds keep
            // their sprite.
            case (AnimationType.OPEN_CHEST):
                if (levelControl.logicData.characterIsBlind)
                {
                    mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/BLIND_QUESTION_SIGN");
                }
                else
                {
                    if (thisCardData.cardSubType == CARDS.CardSubType.CHEST_GOOD) mainSpriteRenderer.sprite = SingletonMono<PrefabAndTextureHolder>.Instance.GetGoodChestSprite();
                    if (thisCardData.cardSubType == CARDS.CardSubType.CHEST_BAD) mainSpriteRenderer.sprite = SingletonMono<PrefabAndTextureHolder>.Instance.GetBadChestSprite();
                    if (thisCardData.cardSubType == CARDS.CardSubType.CHEST_RARE) mainSpriteRenderer.sprite = SingletonMono<PrefabAndTextureHolder>.Instance.GetRareChestSprite();
                }
                break;

            case (AnimationType.SPIDER_HIDE):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, HideCard));
                break;

            case (AnimationType.SPIDER_SHOW):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowCard));
                break;

            //text

            case (AnimationType.HIDE_HEALTH):
                // The text becomes "0" at once, and only the change animation waits for the delay.
                healthText.GetComponent<TextMesh>().text = "0";
                StartCoroutine(WaitAndExecuteGameObjectParameterMethod(animationInstruction.delay, healthText, ShowTextChangeAnimation));
                break;

            case (AnimationType.SHOW_HEALTH):
                // The real health value is written at once, and only the change animation waits
                // for the delay.
                healthText.GetComponent<TextMesh>().text = thisCardData.health.ToString();
                StartCoroutine(WaitAndExecuteGameObjectParameterMethod(animationInstruction.delay, healthText, ShowTextChangeAnimation));
                break;

            case (AnimationType.REFRESH_VISUALS):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, CreateOrRefreshVisuals));
                break;

            case AnimationType.REFRESH_OR_HIDE_BOMB_DOT_TIMER:
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowOrHideBombText));
                break;

            case (AnimationType.PORTAL_BLACK_TEXTURE):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowPortalBlackTexture));
                break;

            case (AnimationType.SHOW_PORTAL_MESSAGE):
                // Passes textCode so the spawned message shows the right text.
                StartCoroutine(ShowPortalMessage(animationInstruction.delay, animationInstruction.textCode));
                break;

            case (AnimationType.HEALTH_TEXT_INCREASE):
                // Increase and decrease are handled the same way: after the delay the text is
                // rewritten from the card data and the "Change" trigger plays. The wording of the
                // type does not pick a different animation.
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ChangeHealthText));
                StartCoroutine(WaitAndExecuteGameObjectParameterMethod(animationInstruction.delay, healthText, ShowTextChangeAnimation)); // health increase animation
                break;

            case (AnimationType.HEALTH_TEXT_DECREASE):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ChangeHealthText));
                StartCoroutine(WaitAndExecuteGameObjectParameterMethod(animationInstruction.delay, healthText, ShowTextChangeAnimation));
                break;

            case (AnimationType.BONUS_TEXT_INCREASE):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ChangeBonusText));
                StartCoroutine(WaitAndExecuteGameObjectParameterMethod(animationInstruction.delay, bonusText, ShowTextChangeAnimation));
                break;

            case (AnimationType.BONUS_TEXT_DECREASE):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ChangeBonusText));
                StartCoroutine(WaitAndExecuteGameObjectParameterMethod(animationInstruction.delay, bonusText, ShowTextChangeAnimation));
                break;

            // Rewrites the "health/max" text, so a higher maximum shows on the character.
            case (AnimationType.MAX_HEALTH_INCREASE):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ChangeHealthText));
                StartCoroutine(WaitAndExecuteGameObjectParameterMethod(animationInstruction.delay, healthText, ShowTextChangeAnimation));
                break;

            case (AnimationType.ATTACK_TEXT_INCREASE):
                // ChangeAttackText also hides the badge text when the new attack is 0 or below,
                // and then ShowTextChangeAnimation skips the inactive text.
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ChangeAttackText));
                StartCoroutine(WaitAndExecuteGameObjectParameterMethod(animationInstruction.delay, mainCharacterWeaponText, ShowTextChangeAnimation));
                break;

            case (AnimationType.ATTACK_TEXT_DECREASE):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ChangeAttackText));
                StartCoroutine(WaitAndExecuteGameObjectParameterMethod(animationInstruction.delay, mainCharacterWeaponText, ShowTextChangeAnimation));
                break;

            case (AnimationType.BOMB_SHOW_NEW_SPRITE):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowNewBombSprite));
                break;

            case AnimationType.GOLD_POWER_EFFECT:
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowGoldPowerEffect));
                break;
            case AnimationType.DAMAGE_FROM_SHIELD:
                // The effect is placed at cardData1's cell, not at this card's.
                StartCoroutine(DamageFromShield(animationInstruction.delay, animationInstruction.cardData1));
                break;

            case AnimationType.SHOW_FIRE_SHIELD:
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowFireShield));
                break;

            case AnimationType.SHOW_POISON_SHIELD:
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowPoisonShield));
                break;

            case AnimationType.SHOW_BOMB_SHIELD:
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowBombShield));
                break;

            //weapon

            case (AnimationType.LIGHNING_STRIKE):
                // Draws lightning between the cells of cardData1 and cardData2.
                StartCoroutine(ShowLightningStrike(animationInstruction.delay, animationInstruction.cardData1, animationInstruction.cardData2));
                break;


            case (AnimationType.LIGHTNING_WHITE_FLICKER_EFFECT):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowWhiteFlickerEffect));
                break;


            case (AnimationType.MOVE_CTHULHU_EYE):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, DrawOrUpdateCthulhuEye));
                break;

            case (AnimationType.CHANGE_GHOST_SPRITE):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ChangeGhostSprite));
                break;

            case (AnimationType.MOVE_BIG_EYES):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, DrawOrUpdateBigEyeEyes));
                break;

            case (AnimationType.CHANGE_MAIN_SPRITE_BY_MAKING_IT_SMALL_AND_LARGE):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ChangeMainSpriteByMakingItSmallAndLage));
                break;

            case (AnimationType.HEALING_EFFECT):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowHealingEffect));
                break;

            case (AnimationType.HURRICANE_EFFECT):
                // row picks the board row the effect crosses, and particleTravelTime is how long
                // the crossing takes.
                StartCoroutine(ShowHurricaneEffect(animationInstruction.delay, animationInstruction.particleTravelTime, animationInstruction.row));
                break;

            case (AnimationType.FIRE_STORM_EFFECT):
                StartCoroutine(ShowFireStormEffect(animationInstruction.delay, animationInstruction.particleTravelTime, animationInstruction.row));
                break;

            case (AnimationType.SUCKING_BLOOD):
                // direction sets which way the effect points, as mapped in SuckBlood.
                StartCoroutine(SuckBlood(animationInstruction.delay, animationInstruction.direction));
                break;

            case AnimationType.STEALING_GOLD:
                StartCoroutine(StealGold(animationInstruction.delay, animationInstruction.direction));
                break;

            case (AnimationType.SWITCH_TO_POISON_CONSTANT_EFFECT):
                // Each switch is two coroutines with the same delay: one clears every constant
                // effect and the other starts the new one.
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, TurnOffAllConstantEffects));
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, StartConstantPoisonEffect));
                break;

            case (AnimationType.SWITCH_TO_HEALING_CONSTANT_EFFECT):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, TurnOffAllConstantEffects));
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, StartConstantHealingEffect));
                break;

            case (AnimationType.SWITCH_TO_BURNING_CONSTANT_EFFECT):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, TurnOffAllConstantEffects));
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, StartConstantFireEffect));
                break;

            case (AnimationType.SWITCH_TO_INVINCIBLE_CONSTANT_EFFECT):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, TurnOffAllConstantEffects));
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, StartConstantInvincibleEffect));
                break;

            case (AnimationType.TURN_OFF_ALL_CONSTANT_EFFECTS):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, TurnOffAllConstantEffects));
                break;

            case AnimationType.POISON_HIT:
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowPoisonHit));
                break;

            case AnimationType.FIRE_HIT:
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowFireHit));
                break;

            case (AnimationType.IMAGE_ROTATED_90_DEGREES):
                // Starts the 90-degree rotation once the delay has passed.
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, Rotate90DegreesCW));
                break;

            case (AnimationType.CHARACTER_RECIEVED_NEW_WEAPON):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowNewWeapon));
                break;

            case (AnimationType.CHARACTER_RECIEVED_NEW_WEAPON_WITHOUT_APPEARING):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowNewWeaponWithoutAppearing));
                break;

            case (AnimationType.CHARACTER_USED_WEAPON_AND_IT_REMAINED):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowCharacterWeaponReactAnimation));
                break;

            case (AnimationType.CHARACTER_USED_WEAPON_AND_IT_BROKE):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowCharacterWeaponReactAndDeathAnimation));
                break;

            //wand

            case AnimationType.SWORD_SLASH_LEFT_TO_RIGHT_1:
                // Angle 0 is the base slash direction. The helper adds a random spread of up to 40
                // degrees.
                StartCoroutine(ShowSliceAnimationAtAngleAfterDelay(animationInstruction.delay, 0));
                break;

            case AnimationType.MACE_COMMON:
                // The second argument picks the prefab: 0 selects GetMaceEffect, 1 selects
                // GetmaceParticles.
                StartCoroutine(ShowMaceAnimationAfterDelay(animationInstruction.delay, 0));
                break;

            case AnimationType.MACE_TO_RUBIES:
                StartCoroutine(ShowMaceAnimationAfterDelay(animationInstruction.delay, 1));
                break;

            case AnimationType.SWORD_ATTACK_FROM_ABOVE:
                // A double hit: one slash around 180 degrees, then a second around 0 degrees 0.3 s
                // later.
                StartCoroutine(ShowSliceAnimationAtAngleAfterDelay(animationInstruction.delay, 180));
                StartCoroutine(ShowSliceAnimationAtAngleAfterDelay(animationInstruction.delay + 0.3f, 0));
                break;

            case AnimationType.ROTATING_TRAP_DIRECTIONAL_FIRE:
                // ROTATING_CANNON_1 makes ShowShootingEffect pick the trap fire prefab.
                StartCoroutine(ShowShootingEffect(animationInstruction.delay, animationInstruction.direction, CARDS.CardSubType.ROTATING_CANNON_1));
                break;

            case AnimationType.FIRE_WAND_SHOOTING_EFFECT:
                StartCoroutine(ShowShootingEffect(animationInstruction.delay, animationInstruction.direction, CARDS.CardSubType.WAND_FIRE));
                break;

            case AnimationType.ICE_WAND_SHOOTING_EFFECT:
                StartCoroutine(ShowShootingEffect(animationInstruction.delay, animationInstruction.direction, CARDS.CardSubType.WAND_ICE));
                break;

            case AnimationType.POISON_WAND_SHOOTING_EFFECT:
                StartCoroutine(ShowShootingEffect(animationInstruction.delay, animationInstruction.direction, CARDS.CardSubType.WAND_POISONED));
                break;

            case AnimationType.HEALING_SHOOTING_EFFECT:
                StartCoroutine(ShowShootingEffect(animationInstruction.delay, animationInstruction.direction, CARDS.CardSubType.MAGE_HEALING_OTHERS));
                break;

            case AnimationType.WATER_SHOOTING_EFFECT:
                StartCoroutine(ShowShootingEffect(animationInstruction.delay, animationInstruction.direction, CARDS.CardSubType.WAND_WATER));
                break;

            case AnimationType.GOT_HIT:
                StartCoroutine(GotHitFromDirection(animationInstruction.delay, animationInstruction.direction));
                break;

            case AnimationType.FIRE_WAND_EXPLOSION_ON_HIT:
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowFireExplosion));
                break;

            case AnimationType.ICE_WAND_EXPLOSION_ON_HIT:
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowIceExplosion));
                break;

            case AnimationType.WATER_EXPLOSION:
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowWaterExplosion));
                break;

            case AnimationType.POISON_WAND_EXPLOSION_ON_HIT:
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowPoisonExplosion));
                break;

            case AnimationType.WATER_FIRE_OFF:
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowWaterFireOff));
                break;

            case AnimationType.FIRE_IMPLOSION:
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowFireImplosion));
                break;

            case AnimationType.ICE_IMPLOSION:
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowIceImplosion));
                break;

            case AnimationType.POISON_IMPLOSION:
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowPoisonImplosion));
                break;

            case (AnimationType.PHOENIX_EFFECT):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowPhoenixEffect));
                break;

            case AnimationType.SHOW_PROPER_SPRITE:
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowProperSprite));
                break;

            //trap

            case (AnimationType.ZOMBIE_EXPLOSION):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowZombieExplosion));
                break;

            case (AnimationType.BOMB_EXPLOSION):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowBombExplosion));
                break;

            case (AnimationType.GOOD_BOMB_EXPLOSION):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowGoodBombExplosion));
                break;

            case (AnimationType.POISON_BOMB_EXPLOSION):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowPoisonBombExplosion));
                break;

            case (AnimationType.DYNAMITE_EXPLOSION):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowDynamiteExplosion));
                break;

            case (AnimationType.SHOW_CORRECT_TRAP_SPIKES_OR_FIRE):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowCorrectTrapSpikesOrFire));
                break;


            //movement related

            case (AnimationType.MOVED):
                // Called directly because Move itself schedules the delayed step.
                Move(animationInstruction.delay, animationInstruction.direction);
                break;

            case (AnimationType.RECIEVED_DAMAGE_AND_LIVED):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowTakeDamage));
                break;

            case (AnimationType.RECIEVED_DAMAGE_AND_DIED):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowDeath));
                break;


            case (AnimationType.CHANGED):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowRebirth));
                break;

            //ore draw

            case (AnimationType.DRAW_ORE_BASED_ON_STAGE):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, DrawOreBasedOnStage));
                break;

            case (AnimationType.DRAW_ORE_B_BASED_ON_STAGE):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, DrawOreBBasedOnStage));
                break;


            case (AnimationType.REDRAW_GOBLIN_SPRITE):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, DrawGoblinBasedOnRobberies));
                break;


            case (AnimationType.REDRAW_CHARACTER_CACTUS_SPRITE):
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowOrHideCactusEyes));
                break;

            case AnimationType.ORE_EFFECT:
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowOreExplosion));
                // The sound is requested right away with the same delay value, instead of from
                // inside the coroutine.
                SingletonMono<Sound>.Instance.PlayOreSound(animationInstruction.delay);
                break;

            case AnimationType.ORE_B_EFFECT:
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowOreBExplosion));
                SingletonMono<Sound>.Instance.PlayOreSound(animationInstruction.delay);
                break;

            case (AnimationType.CACTUS_SPIKE):
                StartCoroutine(ShowCactusSpike(animationInstruction.delay, animationInstruction.direction));
                break;

            //power effect
            case (AnimationType.HEALTH_POWER):
                // Each power flies from powerGameObject to this card's own object.
                StartCoroutine(CreateTargetedPowerEffect(animationInstruction.delay, animationInstruction.animationType, animationInstruction.powerGameObject, this.gameObject, animationInstruction.particleTravelTime));
                break;
            case (AnimationType.DAMAGE_POWER):
                StartCoroutine(CreateTargetedPowerEffect(animationInstruction.delay, animationInstruction.animationType, animationInstruction.powerGameObject, this.gameObject, animationInstruction.particleTravelTime));
                break;
            case (AnimationType.WEAPON_BUFF_POWER):
                StartCoroutine(CreateTargetedPowerEffect(animationInstruction.delay, animationInstruction.animationType, animationInstruction.powerGameObject, this.gameObject, animationInstruction.particleTravelTime));
                break;
            case (AnimationType.BONUS_BUFF_POWER):
                StartCoroutine(CreateTargetedPowerEffect(animationInstruction.delay, animationInstruction.animationType, animationInstruction.powerGameObject, this.gameObject, animationInstruction.particleTravelTime));
                break;
            // row affect
            case AnimationType.ARROW_TRAIL_FROM_CHARACTER_TO_TARGET:
                // cardData1 is the shooter. The trail starts at its cell and ends at this card.
                StartCoroutine(CreateArrowTrailEffect(animationInstruction.delay, animationInstruction.cardData1, this.gameObject, animationInstruction.particleTravelTime));
                break;
            case AnimationType.BOMB_TRAIL_FROM_CHARACTER_TO_TARGET:
                // The shooter's weapon subtype decides between the bomb and dynamite trail.
                StartCoroutine(ThrowBombFromCharacterToTarget(animationInstruction.delay, animationInstruction.cardData1, this.gameObject, animationInstruction.particleTravelTime, animationInstruction.cardData1.weaponSubTypeInPosession));
                break;

            case AnimationType.ARROW_HIT:
                // The splash waits for both the delay and the travel time, so it appears when the
                // arrow arrives. For example, a delay of 0.2 and travel of 0.4 give 0.6 s.
                StartCoroutine(ShowArrowHit(animationInstruction.delay + animationInstruction.particleTravelTime, animationInstruction.cardData1));
                break;
        }
    }

    /// <summary>
    /// Two flashes from four timed material swaps: the flash material at 0 s, normal at 0.2 s,
    /// flash again at 0.3 s and normal at 0.35 s.
    /// </summary>
    private void ShowWhiteFlickerEffect()
    {
        StartCoroutine(SwitchToLightningFlickerMaterial(0f));
        StartCoroutine(SwitchToNormalMaterial(0.2f));
        StartCoroutine(SwitchToLightningFlickerMaterial(0.3f));
        StartCoroutine(SwitchToNormalMaterial(0.35f));
    }

    /// <summary>
    /// Puts back the shared standard material, the same one CreateOrRefreshVisuals uses.
    /// </summary>
    private IEnumerator SwitchToNormalMaterial(float delay)
    {
        yield return new WaitForSeconds(delay);
        mainSpriteRenderer.material = SingletonMono<PrefabAndTextureHolder>.Instance.GetStandardMaterial();
    }

    private IEnumerator SwitchToLightningFlickerMaterial(float delay)
    {
        yield return new WaitForSeconds(delay);
        mainSpriteRenderer.material = SingletonMono<PrefabAndTextureHolder>.Instance.GetLightningHitMaterial();
    }


    /// <summary>
    /// Both cell positions are read after the delay and brought 0.5 toward the front, so the bolt
    /// joins where the cards are when it fires.
    /// </summary>
    private IEnumerator ShowLightningStrike(float delay, CardData cardData1, CardData cardData2)
    {
        yield return new WaitForSeconds(delay);
        Vector3 position1 = cardDimentions.GetCardPositionDependingOnRowAndColumn(cardData1.row, cardData1.column) + new Vector3(0, 0, -0.5f);
        Vector3 position2 = cardDimentions.GetCardPositionDependingOnRowAndColumn(cardData2.row, cardData2.column) + new Vector3(0, 0, -0.5f);
        SingletonMono<LightningController>.Instance.FireLightningsFromHereToHere(position1, position2);
    }

    /// <summary>
    /// Instantiated without a position, so the copy keeps the transform stored in the holder's
    /// object.
    /// </summary>
    private void ShowPortalBlackTexture()
    {
        Instantiate(SingletonMono<PrefabAndTextureHolder>.Instance.GetPortalBlackObject());
    }

    /// <summary>
    /// textCode is written onto the object the holder returns, and then a copy of it is created, so
    /// the copy carries that code.
    /// </summary>
    private IEnumerator ShowPortalMessage(float delay, int textCode)
    {
        yield return new WaitForSeconds(delay);
        GameObject portalTextObject = SingletonMono<PrefabAndTextureHolder>.Instance.GetPortalMessageObject();
        GameObject textObject = portalTextObject.GetComponent<ReferenceToTextChild>().textObject;
        textObject.GetComponent<TextController111>().textCode = textCode;
        Instantiate(portalTextObject);
    }

    /// <summary>
    /// Refreshes the name and plays "SmallAndLarge" on the container. It also hides the overlay so
    /// an old web or eye doesn't stay on the new picture.
    /// </summary>
    private void ChangeMainSpriteByMakingItSmallAndLage()
    {
        ShowOrHideNameText();
        mainSpriteContainer.GetComponent<Animator>().SetTrigger("SmallAndLarge");
        secondSpriteRenderer.enabled = false;
    }

    /// <summary>
    /// Even ages show the normal ghost and odd ages the "_TRANSPARENT" variant. For example, GHOST
    /// at age 3 loads "Textures/Cards/GHOST_TRANSPARENT".
    /// </summary>
    private void ChangeGhostSprite()
    {
        if (thisCardData.thisCardAgeInSteps % 2 == 0)
        {
            mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/" + thisCardData.cardSubType);
        }
        else
        {
            mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/" + thisCardData.cardSubType + "_TRANSPARENT");
        }
    }

    /// <summary>
    /// Maps oreStage to a picture: stages 1 to 5 use ORE_1 to ORE_5, stage 0 also uses ORE_1, and
    /// any other value (negative or above 5) uses ORE_5. Blindness shows the question sign instead.
    /// </summary>
    private void DrawOreBasedOnStage()
    {
        if (levelControl.logicData.characterIsBlind)
        {
            mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/BLIND_QUESTION_SIGN");
        }
        else
        {
            // A wrong subtype is only logged, and the ore picture is still drawn.
            if (thisCardData.cardSubType != CARDS.CardSubType.ORE) Debug.Log("ERROR! this should be ore");
            switch (thisCardData.oreStage)
            {
                case 5:
                    mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/cards/ORE_5");
                    break;
                case 4:
                    mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/cards/ORE_4");
                    break;
                case 3:
                    mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/cards/ORE_3");
                    break;
                case 2:
                    mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/cards/ORE_2");
                    break;
                case 1:
                    mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/cards/ORE_1");
                    break;
                case 0:
                    mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/cards/ORE_1");
                    break;
                default:
                    mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/cards/ORE_5");
                    break;
            }
        }
    }
    /// <summary>
    /// Same stage mapping for ORE_B: 0 and 1 use ORE_B_1, 2 to 5 use their own number, and anything
    /// else uses ORE_B_5.
    /// </summary>
    private void DrawOreBBasedOnStage()
    {
        if (levelControl.logicData.characterIsBlind)
        {
            mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/BLIND_QUESTION_SIGN");
        }
        else
        {
            if (thisCardData.cardSubType != CARDS.CardSubType.ORE_B) Debug.Log("ERROR! this should be rubies ore");
            switch (thisCardData.oreStage)
            {
                case 5:
                    mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/cards/ORE_B_5");
                    break;
                case 4:
                    mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/cards/ORE_B_4");
                    break;
                case 3:
                    mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/cards/ORE_B_3");
                    break;
                case 2:
                    mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/cards/ORE_B_2");
                    break;
                case 1:
                    mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/cards/ORE_B_1");
                    break;
                case 0:
                    mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/cards/ORE_B_1");
                    break;
                default:
                    mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/cards/ORE_B_5");
                    break;
            }
        }
    }

    /// <summary>
    /// Picks a goblin picture from its count of successful robberies: 0 to 3 use GOBLIN_1 to
    /// GOBLIN_4, and 4 or more use GOBLIN_5. A dead goblin (health 0 or less) returns early and
    /// keeps its picture.
    /// </summary>
    private void DrawGoblinBasedOnRobberies()
    {
        if (thisCardData.health <= 0)
        {
            return;
        }

        if (thisCardData.cardSubType != CARDS.CardSubType.GOBLIN) Debug.Log("ERROR! this should be goblin");

        // The base sprite is loaded first, so a negative robbery count, which matches no branch,
        // still shows a goblin.
        mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/" + thisCardData.cardSubType);

        if (thisCardData.goblinNumberOfSuccessfulRoberies == 0)
        {
            mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/cards/GOBLIN_1");
        }
        else if (thisCardData.goblinNumberOfSuccessfulRoberies == 1)
        {
            mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/cards/GOBLIN_2");
        }
        else if (thisCardData.goblinNumberOfSuccessfulRoberies == 2)
        {
            mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/cards/GOBLIN_3");
        }
        else if (thisCardData.goblinNumberOfSuccessfulRoberies == 3)
        {
            mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/cards/GOBLIN_4");
        }
        else if (thisCardData.goblinNumberOfSuccessfulRoberies >= 4)
        {
            mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/cards/GOBLIN_5");
        }

        // For any other subtype, the card ends up with its own sprite whatever the count was.
        if (thisCardData.cardSubType != CARDS.CardSubType.GOBLIN)
        {
            mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/" + thisCardData.cardSubType);
        }

    }


    /// <summary>
    /// The eyes are scaled like the main sprite. They show for CHARACTER_CACTUS once its health is
    /// at most half the character's maxHealth, cut to an integer, plus 1. For example, maxHealth 10
    /// gives 6, so health 6 shows them and 7 hides them, while maxHealth 7 gives 3 + 1 = 4.
    /// </summary>
    private void ShowOrHideCactusEyes()
    {
        float size = cards.GetCardMainSpriteSize(thisCardData.cardSubType);
        cactusEyesGameObject.GetComponent<Transform>().localScale = new Vector3(size, size, 1);
        if (thisCardData.cardSubType == CARDS.CardSubType.CHARACTER_CACTUS)
        {
            if (thisCardData.health <= (int)(levelControl.logicData.characterCardData.maxHealth / 2f) + 1)
            {
                cactusEyesGameObject.SetActive(true);
            }
            else cactusEyesGameObject.SetActive(false);
        }
        else cactusEyesGameObject.SetActive(false);
    }

    /// <summary>
    /// Spawns the effect at this card's cell after the delay. RIGHT turns it to 270 degrees, DOWN
    /// to 180 and LEFT to 90, while any other direction, such as UP, keeps 0.
    /// </summary>
    private IEnumerator SuckBlood(float delay, LevelControl.Direction direction)
    {
        yield return new WaitForSeconds(delay);
        int row = thisCardData.row;
        int column = thisCardData.column;
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0, 0, -0.5f);
        GameObject suckBloodObject = SingletonMono<PrefabAndTextureHolder>.Instance.GetBloodSuckingEffect();
        Vector3 rotation = new Vector3(0, 0, 0);
        if (direction == LevelControl.Direction.RIGHT)
        {
            rotation = new Vector3(0, 0, 270);
        }
        else if (direction == LevelControl.Direction.DOWN)
        {

            rotation = new Vector3(0, 0, 180);
        }
        else if (direction == LevelControl.Direction.LEFT)
        {

            rotation = new Vector3(0, 0, 90);
        }
        Instantiate(suckBloodObject, position, Quaternion.Euler(rotation));
    }

    /// <summary>
    /// Same placement and direction rules as SuckBlood, using the goblin stealing prefab.
    /// </summary>
    private IEnumerator StealGold(float delay, LevelControl.Direction direction)
    {
        yield return new WaitForSeconds(delay);
        int row = thisCardData.row;
        int column = thisCardData.column;
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0, 0, -0.5f);
        GameObject goblinStealingEffect = SingletonMono<PrefabAndTextureHolder>.Instance.GetGoblinStealingEffect();
        Vector3 rotation = new Vector3(0, 0, 0);
        if (direction == LevelControl.Direction.RIGHT)
        {
            rotation = new Vector3(0, 0, 270);
        }
        else if (direction == LevelControl.Direction.DOWN)
        {

            rotation = new Vector3(0, 0, 180);
        }
        else if (direction == LevelControl.Direction.LEFT)
        {

            rotation = new Vector3(0, 0, 90);
        }
        Instantiate(goblinStealingEffect, position, Quaternion.Euler(rotation));
    }


    /// <summary>
    /// Spawns the looping healing effect only when none is running. It is created at the origin,
    /// then parented under objectForAnimations and reset to unit scale and local z -0.5, so it sits
    /// in front of the card and moves with it.
    /// </summary>
    private void StartConstantHealingEffect()
    {
        if (healingConstantparticleGameObject == null)
        {
            GameObject healingconstantparticlesGameObject = SingletonMono<PrefabAndTextureHolder>.Instance.GetHealingConstantEffect();
            Vector3 position = new Vector3(0, 0, 0);
            healingConstantparticleGameObject = Instantiate(healingconstantparticlesGameObject, position, Quaternion.identity);
            healingConstantparticleGameObject.GetComponent<Transform>().parent = objectForAnimations.GetComponent<Transform>();
            healingConstantparticleGameObject.GetComponent<Transform>().localScale = new Vector3(1, 1, 1);
            healingConstantparticleGameObject.GetComponent<Transform>().localPosition = new Vector3(0, 0, -0.5f);
        }
    }

    /// <summary>
    /// Same pattern as the healing effect, for poison.
    /// </summary>
    private void StartConstantPoisonEffect()
    {
        if (poisonConstantparticleGameObject == null)
        {
            GameObject posionParticlesPrefab = SingletonMono<PrefabAndTextureHolder>.Instance.GetPoisonConstantEffect();
            Vector3 position = new Vector3(0, 0, 0);
            poisonConstantparticleGameObject = Instantiate(posionParticlesPrefab, position, Quaternion.identity);
            poisonConstantparticleGameObject.GetComponent<Transform>().parent = objectForAnimations.GetComponent<Transform>();
            poisonConstantparticleGameObject.GetComponent<Transform>().localScale = new Vector3(1, 1, 1);
            poisonConstantparticleGameObject.GetComponent<Transform>().localPosition = new Vector3(0, 0, -0.5f);
        }
    }

    /// <summary>
    /// Invincibility has no particle object. It refreshes the countdown dots (shown in the
    /// invincible colour) and fires "flicker" on the main sprite animator.
    /// </summary>
    private void StartConstantInvincibleEffect()
    {
        ShowOrHideBombText();

        mainSpriteAnimator.SetTrigger("flicker");
    }

    /// <summary>
    /// Same pattern as the healing effect, for burning.
    /// </summary>
    private void StartConstantFireEffect()
    {
        if (fireConstantparticleGameObject == null)
        {
            GameObject firePrefab = SingletonMono<PrefabAndTextureHolder>.Instance.GetFireConstantEffect();
            Vector3 position = new Vector3(0, 0, 0);
            fireConstantparticleGameObject = Instantiate(firePrefab, position, Quaternion.identity);
            fireConstantparticleGameObject.GetComponent<Transform>().parent = objectForAnimations.GetComponent<Transform>();
            fireConstantparticleGameObject.GetComponent<Transform>().localScale = new Vector3(1, 1, 1);
            fireConstantparticleGameObject.GetComponent<Transform>().localPosition = new Vector3(0, 0, -0.5f);
        }
    }

    /// <summary>
    /// Clears every looping effect and fires "SetIdle" on the main sprite. CreateOrRefreshVisuals
    /// and each SWITCH_TO instruction call this before starting a new effect.
    /// </summary>
    private void TurnOffAllConstantEffects()
    {

        effectSquareSprite.enabled = false;

        if (poisonConstantparticleGameObject != null)
        {
            Destroy(poisonConstantparticleGameObject);
            // Destroy only takes effect at the end of the frame, so the field is set to null at
            // once. That lets a Start call later in the same frame spawn a new effect.
            poisonConstantparticleGameObject = null;
        }

        if (healingConstantparticleGameObject != null)
        {
            Destroy(healingConstantparticleGameObject);
            healingConstantparticleGameObject = null;
        }

        if (fireConstantparticleGameObject != null)
        {
            Destroy(fireConstantparticleGameObject);
            fireConstantparticleGameObject = null;
        }

        mainSpriteAnimator.SetTrigger("SetIdle");

    }

    /// <summary>
    /// Each explosion below spawns its prefab at this card's cell, 0.5 toward the front, and shakes
    /// the camera.
    /// </summary>
    private void ShowZombieExplosion()
    {

        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject zombieExplosionObject = SingletonMono<PrefabAndTextureHolder>.Instance.GetZombieExplosion();
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0, 0, -0.5f);
        Instantiate(zombieExplosionObject, position, Quaternion.identity);
        ShowCameraShakeFormExplosion();


    }

    private void ShowBombExplosion()
    {

        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject bombExplosionObject = SingletonMono<PrefabAndTextureHolder>.Instance.GetBombExplosion();
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0, 0, -0.5f);
        Instantiate(bombExplosionObject, position, Quaternion.identity);
        ShowCameraShakeFormExplosion();

    }

    private void ShowGoodBombExplosion()
    {
        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject goodBombExplosionObject = SingletonMono<PrefabAndTextureHolder>.Instance.GetGoodBombExplosion();
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0, 0, -0.5f);
        Instantiate(goodBombExplosionObject, position, Quaternion.identity);
        ShowCameraShakeFormExplosion();
    }

    private void ShowPoisonBombExplosion()
    {

        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject bombExplosionObject = SingletonMono<PrefabAndTextureHolder>.Instance.GetPosionBombExplosion();
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0, 0, -0.5f);
        Instantiate(bombExplosionObject, position, Quaternion.identity);
        ShowCameraShakeFormExplosion();

    }
    private void ShowDynamiteExplosion()
    {

        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject bombExplosionObject = SingletonMono<PrefabAndTextureHolder>.Instance.GetDynamiteExplosion();
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0, 0, -0.5f);
        Instantiate(bombExplosionObject, position, Quaternion.identity);
        ShowCameraShakeFormExplosion();

    }

    /// <summary>
    /// The shake used by every explosion.
    /// </summary>
    private void ShowCameraShakeFormExplosion()
    {
        cameraAnimator.SetTrigger("Explosion");
    }

    /// <summary>
    /// A second shake, used by mace hits.
    /// </summary>
    private void ShowCameraShake2()
    {
        cameraAnimator.SetTrigger("Explosion2");
    }

    /// <summary>
    /// Draws a bomb sprite that matches its timer. The timer is clamped to 1 to 6 and added to the
    /// subtype name, for example a timer of 9 loads "&lt;subtype&gt;_6" and a timer of 0 loads
    /// "&lt;subtype&gt;_1". Blindness shows the question sign and skips the dots.
    /// </summary>
    private void ShowNewBombSprite()
    {

        if (levelControl.logicData.characterIsBlind)
        {
            mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/BLIND_QUESTION_SIGN");
        }
        else
        {
            ShowOrHideBombText();

            int value = thisCardData.bombTimer;
            if (value > 6) value = 6;
            if (value <= 1) value = 1;
            // For a subtype not in BombsList the dots are still refreshed, but the error is logged
            // and the sprite stays.
            if (!cards.BombsList.Contains(thisCardData.cardSubType))
            {
                Debug.Log("ERROR: should only be called for bombs");
                return;
            }
            string outcome = "Textures/Cards/" + thisCardData.cardSubType + "_" + value;
            mainSpriteRenderer.sprite = Resources.Load<Sprite>(outcome);
        }
    }

    /// <summary>
    /// Hides the card's picture through the main sprite animator, as for a hidden spider.
    /// </summary>
    private void HideCard()
    {
        mainSpriteAnimator.SetTrigger("Hide");
    }

    private void ShowCard()
    {
        mainSpriteAnimator.SetTrigger("Show");
    }

    /// <summary>
    /// Sent on every refresh, so the card starts from idle and is not hidden until a later "Hide".
    /// </summary>
    private void SetCardAnimationIdle()
    {
        mainSpriteAnimator.SetTrigger("SetIdle");
        mainSpriteAnimator.SetBool("CardIsHidden", false);
    }

    /// <summary>
    /// Plays "Die" after the delay and destroys the card 0.3 s later. Destroying the object also
    /// stops its remaining coroutines.
    /// </summary>
    public void AnimateCardDying(float delay)
    {
        StartCoroutine(WaitAndExecuteNoParametersMethod(delay, ShowDeath));
        StartCoroutine(WaitAndExecuteNoParametersMethod(delay + 0.3f, DeleteCardIfNotYetDeleated));
    }

    private void DeleteCardIfNotYetDeleated()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// These four helpers each fire one trigger on the given text's Animator, so the text object
    /// must carry an Animator.
    /// </summary>
    private void ShowTextIncreaseAnimation(GameObject textGameObject)
    {
        textGameObject.GetComponent<Animator>().SetTrigger("Increase");
    }

    private void ShowTextDecreaseAnimation(GameObject textGameObject)
    {
        textGameObject.GetComponent<Animator>().SetTrigger("Decrease");
    }

    private void HideText(GameObject textGameObject)
    {
        textGameObject.GetComponent<Animator>().SetTrigger("Hide");
    }

    private void ShowText(GameObject textGameObject)
    {
        textGameObject.GetComponent<Animator>().SetTrigger("Show");
    }

    /// <summary>
    /// Only active texts animate, so a text hidden for this card type gets its new value silently.
    /// </summary>
    private void ShowTextChangeAnimation(GameObject textGameObject)
    {
        if (textGameObject.activeSelf)
        {
            textGameObject.GetComponent<Animator>().SetTrigger("Change");
        }
    }

    private void ChangeBonusText()
    {
        bonusText.GetComponent<TextMesh>().text = thisCardData.bonus.ToString();
    }

    /// <summary>
    /// Uses the same format as CreateOrRefreshVisuals: "health/max" for the character and plain
    /// health for other cards.
    /// </summary>
    private void ChangeHealthText()
    {
        if (thisCardData.cardType == CARDS.CardType.CHARACTER)
        {
            healthText.GetComponent<TextMesh>().text = (thisCardData.health.ToString() + "/" + thisCardData.maxHealth);
        }
        else healthText.GetComponent<TextMesh>().text = thisCardData.health.ToString();
    }

    /// <summary>
    /// Writes the attack value and shows the badge text only above 0. For example, an attack of 0
    /// hides it.
    /// </summary>
    private void ChangeAttackText()
    {
        mainCharacterWeaponText.GetComponent<TextMesh>().text = thisCardData.mainWeaponAttackValue.ToString();
        if (thisCardData.mainWeaponAttackValue > 0)
        {
            mainCharacterWeaponText.SetActive(true);
        }
        else mainCharacterWeaponText.SetActive(false);
    }

    /// <summary>
    /// Also shows the menu's weapon sell group with the character card's weapon sprite, and
    /// refreshes the dots because an exploding weapon can change whether they show.
    /// </summary>
    private void ShowNewWeapon() //used for first showing new weapon with a bubble
    {
        weaponSpriteAnimator.SetTrigger("Appear");
        mainCharacterWeaponText.SetActive(true);
        mainCharacterWeaponText.GetComponent<TextMesh>().text = thisCardData.mainWeaponAttackValue.ToString();
        mainCharacterWeaponSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/" + thisCardData.weaponSubTypeInPosession);
        mainCharacterWeaponSpriteRenderer.enabled = true;
        menuManager.weaponSellGroup.SetActive(true);
        menuManager.weaponSellSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/Cards/" + levelControl.logicData.characterCardData.weaponSubTypeInPosession);
        ShowOrHideBombText();
    }

    private void ShowNewWeaponWithoutAppearing() // a copy of new weapon method without the appear animation
    {
        mainCharacterWeaponText.SetActive(true);
        mainCharacterWeaponText.GetComponent<TextMesh>().text = thisCardData.mainWeaponAttackValue.ToString();
        mainCharacterWeaponSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/" + thisCardData.weaponSubTypeInPosession);
        mainCharacterWeaponSpriteRenderer.enabled = true;
        menuManager.weaponSellGroup.SetActive(true);
        menuManager.weaponSellSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/Cards/" + levelControl.logicData.characterCardData.weaponSubTypeInPosession);
        ShowOrHideBombText();
    }

    /// <summary>
    /// The weapon survived its use, so the badge plays "ChangeToNonzero" and the dots follow the
    /// current attack value.
    /// </summary>
    private void ShowCharacterWeaponReactAnimation()
    {
        weaponSpriteAnimator.SetTrigger("ChangeToNonzero");
        ShowOrHideBombText();
    }

    /// <summary>
    /// The weapon broke: the badge plays "ChangeToZero", the sell group closes and the dots are
    /// rechecked.
    /// </summary>
    private void ShowCharacterWeaponReactAndDeathAnimation()
    {
        weaponSpriteAnimator.SetTrigger("ChangeToZero");
        menuManager.weaponSellGroup.SetActive(false);
        ShowOrHideBombText();
    }

    /// <summary>
    /// Draws a spike or fire trap for its current state. When inactive, it shows "0" and an off
    /// sprite: a fire trap gets FIRE_TRAP_OFF with the renderer back on and flames hidden, and
    /// every spike kind shares FOLDING_SPIKES_OFF. When active, each spike kind loads its own
    /// sprite, while a fire trap hides the renderer and shows the flame group.
    /// </summary>
    private void ShowCorrectTrapSpikesOrFire()
    {
        if (levelControl.logicData.characterIsBlind && thisCardData.cardType != CARDS.CardType.CHARACTER)
        {
            mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/BLIND_QUESTION_SIGN");
        }
        else
        {
            if (thisCardData.trapSpikesAreActive == false)
            {
                healthText.GetComponent<TextMesh>().text = "0"; // two conditions to switch off spikes
                // Unlike ShowTextChangeAnimation, this fires "Change" even when the health text is
                // inactive.
                healthText.GetComponent<Animator>().SetTrigger("Change");
                if (thisCardData.cardSubType == CARDS.CardSubType.FIRE_TRAP)
                {
                    mainSpriteRenderer.enabled = true;
                    trapFlameGroup.SetActive(false);
                    mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/FIRE_TRAP_OFF");
                }
                else mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/FOLDING_SPIKES_OFF");
            }
            else
            {
                healthText.GetComponent<TextMesh>().text = thisCardData.health.ToString(); // two conditions to switch on spikes
                healthText.GetComponent<Animator>().SetTrigger("Change");
                if (thisCardData.cardSubType == CARDS.CardSubType.FOLDING_SPIKES)
                {
                    mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/FOLDING_SPIKES");
                }
                else if (thisCardData.cardSubType == CARDS.CardSubType.FOLDING_SPIKES_POISONED)
                {
                    mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/FOLDING_SPIKES_POISONED");
                }
                else if (thisCardData.cardSubType == CARDS.CardSubType.FOLDING_SPIKES_POISONED_PURPLE)
                {
                    mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/FOLDING_SPIKES_POISONED_PURPLE");
                }
                else if (thisCardData.cardSubType == CARDS.CardSubType.FOLDING_SPIKES_ELECTRIC)
                {
                    mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/FOLDING_SPIKES_ELECTRIC");
                }
                else if (thisCardData.cardSubType == CARDS.CardSubType.FIRE_TRAP)
                {
                    // The active fire trap is drawn only by the flame group, not by a sprite.
                    mainSpriteRenderer.enabled = false;
                    trapFlameGroup.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// The ore and ruby explosions below are spawned at this card's cell with no camera shake.
    /// </summary>
    private void ShowOreExplosion()
    {
        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject oreExplosion = SingletonMono<PrefabAndTextureHolder>.Instance.GetOreExplosion();
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0, 0, -0.5f);
        Instantiate(oreExplosion, position, Quaternion.identity);
    }

    private void ShowOreBExplosion()
    {
        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject oreBExplosion = SingletonMono<PrefabAndTextureHolder>.Instance.GetOreBExplosion();
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0, 0, -0.5f);
        Instantiate(oreBExplosion, position, Quaternion.identity);
    }

    private void ShowFireExplosion()
    {
        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject fireExplosion = SingletonMono<PrefabAndTextureHolder>.Instance.GetFireExplosion();
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0, 0, -0.5f);
        Instantiate(fireExplosion, position, Quaternion.identity);
    }

    /// <summary>
    /// The three implosions are turned -90 degrees about the x axis after spawning.
    /// </summary>
    private void ShowFireImplosion()
    {
        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject fireImplosion = SingletonMono<PrefabAndTextureHolder>.Instance.GetFireImplosion();
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0, 0, -0.5f);
        GameObject implosion = Instantiate(fireImplosion, position, Quaternion.identity);
        implosion.GetComponent<Transform>().localEulerAngles = new Vector3(-90, 0, 0);
    }

    private void ShowPoisonImplosion()
    {
        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject poisonImplosion = SingletonMono<PrefabAndTextureHolder>.Instance.GetPoisonImplosion();
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0, 0, -0.5f);
        GameObject implosion = Instantiate(poisonImplosion, position, Quaternion.identity);
        implosion.GetComponent<Transform>().localEulerAngles = new Vector3(-90, 0, 0);
    }

    private void ShowIceImplosion()
    {
        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject iceImplosion = SingletonMono<PrefabAndTextureHolder>.Instance.GetIceImplosion();
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0, 0, -0.5f);
        GameObject implosion = Instantiate(iceImplosion, position, Quaternion.identity);
        implosion.GetComponent<Transform>().localEulerAngles = new Vector3(-90, 0, 0);
    }

    /// <summary>
    /// A one-off healing burst parented under the card so it moves with it, 0.1 in front.
    /// </summary>
    private void ShowHealingEffect()
    {
        GameObject healingEffectPrefab = SingletonMono<PrefabAndTextureHolder>.Instance.GetHealingEffect();
        Vector3 position = new Vector3(0, 0, 0);
        GameObject healingEffect = Instantiate(healingEffectPrefab, position, Quaternion.identity);
        healingEffect.GetComponent<Transform>().parent = objectForAnimations.GetComponent<Transform>();
        healingEffect.GetComponent<Transform>().localScale = new Vector3(1, 1, 1);
        healingEffect.GetComponent<Transform>().localPosition = new Vector3(0, 0, -0.1f);
    }

    /// <summary>
    /// Start and target are read before the delay, at columns -1 and 4 of the given row. A marker
    /// object is spawned at the target, and the moving prefab gets its travel time and target
    /// before it is copied at the start position.
    /// </summary>
    private IEnumerator ShowHurricaneEffect(float delay, float particleTravelTime, int row)
    {
        Vector3 hurricaneStartingPos = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, -1);
        Vector3 targetPos = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, 4);

        yield return new WaitForSeconds(delay);

        GameObject powerEffectObject = Resources.Load<GameObject>("Prefabs/EffectPrefabs/HurricaneEffect");
        GameObject powerEffectTargetObject = Resources.Load<GameObject>("Prefabs/EffectPrefabs/HurricaneTarget");
        GameObject target = Instantiate(powerEffectTargetObject, targetPos, Quaternion.identity);
        // These values are written on the loaded prefab itself, so every later copy keeps them
        // until the next call overwrites them.
        powerEffectObject.GetComponent<MoveGamobjectToTarget>().timeToMove = particleTravelTime;
        powerEffectObject.GetComponent<MoveGamobjectToTarget>().target = target;
        Instantiate(powerEffectObject, hurricaneStartingPos, Quaternion.identity);
    }

    /// <summary>
    /// Same route and timing as the hurricane, with the fire storm prefab and the same target
    /// marker.
    /// </summary>
    private IEnumerator ShowFireStormEffect(float delay, float particleTravelTime, int row)
    {
        Vector3 hurricaneStartingPos = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, -1);
        Vector3 targetPos = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, 4);

        yield return new WaitForSeconds(delay);

        GameObject powerEffectObject = Resources.Load<GameObject>("Prefabs/EffectPrefabs/FireStormEffect");
        GameObject powerEffectTargetObject = Resources.Load<GameObject>("Prefabs/EffectPrefabs/HurricaneTarget");
        GameObject target = Instantiate(powerEffectTargetObject, targetPos, Quaternion.identity);
        powerEffectObject.GetComponent<MoveGamobjectToTarget>().timeToMove = particleTravelTime;
        powerEffectObject.GetComponent<MoveGamobjectToTarget>().target = target;
        Instantiate(powerEffectObject, hurricaneStartingPos, Quaternion.identity);
    }

    /// <summary>
    /// Spawned under the card at local (0, -0.1, -0.2), a little low and in front.
    /// </summary>
    private void ShowPoisonHit()
    {
        GameObject poisonHitEffect = SingletonMono<PrefabAndTextureHolder>.Instance.GetPoisonEffect();
        Vector3 position = new Vector3(0, 0, 0);
        GameObject humanHitWithPosionEffect = Instantiate(poisonHitEffect, position, Quaternion.identity);
        humanHitWithPosionEffect.GetComponent<Transform>().parent = objectForAnimations.GetComponent<Transform>();
        humanHitWithPosionEffect.GetComponent<Transform>().localScale = new Vector3(1, 1, 1);
        humanHitWithPosionEffect.GetComponent<Transform>().localPosition = new Vector3(0, -0.1f, -0.2f);
    }

    private void ShowFireHit()
    {
        GameObject fireHitEffect = SingletonMono<PrefabAndTextureHolder>.Instance.GetFireEffect();
        Vector3 position = new Vector3(0, 0, 0);
        GameObject humanHitWithFireEffect = Instantiate(fireHitEffect, position, Quaternion.identity);
        humanHitWithFireEffect.GetComponent<Transform>().parent = objectForAnimations.GetComponent<Transform>();
        humanHitWithFireEffect.GetComponent<Transform>().localScale = new Vector3(1, 1, 1);
        humanHitWithFireEffect.GetComponent<Transform>().localPosition = new Vector3(0, -0.1f, -0.2f);
    }

    /// <summary>
    /// Picks the projectile prefab by subtype and points it by direction. The fire wand prefab is
    /// the default, and a subtype that matches no branch is only logged and keeps it. RIGHT turns
    /// it to 270 degrees, DOWN to 180 and LEFT to 90, while UP or any other value keeps 0.
    /// </summary>
    private IEnumerator ShowShootingEffect(float delay, LevelControl.Direction direction, CARDS.CardSubType cardSubType)
    {
        yield return new WaitForSeconds(delay);
        int row = thisCardData.row;
        int column = thisCardData.column;
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0, 0, -0.5f);
        Vector3 rotation = new Vector3(0, 0, 0);
        GameObject magicAnimationObject = SingletonMono<PrefabAndTextureHolder>.Instance.GetFireFromWand();
        if (cardSubType == CARDS.CardSubType.WAND_FIRE)
        {
            magicAnimationObject = SingletonMono<PrefabAndTextureHolder>.Instance.GetFireFromWand();
        }
        else if (cardSubType == CARDS.CardSubType.WAND_ICE)
        {
            magicAnimationObject = SingletonMono<PrefabAndTextureHolder>.Instance.GeticeFromWand();
        }
        else if (cardSubType == CARDS.CardSubType.WAND_POISONED)
        {
            magicAnimationObject = SingletonMono<PrefabAndTextureHolder>.Instance.GetPoisonFromWand();
        }
        else if (cardSubType == CARDS.CardSubType.WAND_WATER)
        {
            magicAnimationObject = SingletonMono<PrefabAndTextureHolder>.Instance.GetWaterFromWand();
        }
        else if (cardSubType == CARDS.CardSubType.ROTATING_CANNON_1 || cardSubType == CARDS.CardSubType.ROTATING_CANNON_2_1 || cardSubType == CARDS.CardSubType.ROTATING_CANNON_2_1 || cardSubType == CARDS.CardSubType.ROTATING_CANNON_3)
        {
            magicAnimationObject = SingletonMono<PrefabAndTextureHolder>.Instance.GetFireFromrap();
        }
        else if (cardSubType == CARDS.CardSubType.MAGE_HEALING_OTHERS)
        {
            magicAnimationObject = SingletonMono<PrefabAndTextureHolder>.Instance.GetHealingShooting();
        }
        else Debug.Log("ERROR: wrong type");
        if (direction == LevelControl.Direction.RIGHT)
        {
            rotation = new Vector3(0, 0, 270);

        }
        else if (direction == LevelControl.Direction.DOWN)
        {

            rotation = new Vector3(0, 0, 180);
        }
        else if (direction == LevelControl.Direction.LEFT)
        {

            rotation = new Vector3(0, 0, 90);
        }
        Instantiate(magicAnimationObject, position, Quaternion.Euler(rotation));
    }

    /// <summary>
    /// Here the mapping is a quarter turn off the one in ShowShootingEffect: RIGHT is 0 degrees, UP
    /// 90, LEFT 180 and DOWN 270.
    /// </summary>
    private IEnumerator ShowCactusSpike(float delay, LevelControl.Direction direction)
    {
        yield return new WaitForSeconds(delay);
        int row = thisCardData.row;
        int column = thisCardData.column;
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0, 0, -0.5f);
        Vector3 rotation = new Vector3(0, 0, 0);
        if (direction == LevelControl.Direction.RIGHT)
        {
            rotation = new Vector3(0, 0, 0);

        }
        else if (direction == LevelControl.Direction.DOWN)
        {

            rotation = new Vector3(0, 0, 270);
        }
        else if (direction == LevelControl.Direction.LEFT)
        {

            rotation = new Vector3(0, 0, 180);
        }
        else if (direction == LevelControl.Direction.UP)
        {

            rotation = new Vector3(0, 0, 90);
        }
        GameObject spikeObject = SingletonMono<PrefabAndTextureHolder>.Instance.GetCactusSpike();
        Instantiate(spikeObject, position, Quaternion.Euler(rotation));
    }

    /// <summary>
    /// Each direction fires the trigger named after the opposite side, for example RIGHT fires
    /// "GotHitFromLeft". Any other direction does nothing.
    /// </summary>
    private IEnumerator GotHitFromDirection(float delay, LevelControl.Direction direction)
    {
        yield return new WaitForSeconds(delay);
        switch (direction)
        {
            case LevelControl.Direction.RIGHT: objectForAnimationsAnimator.SetTrigger("GotHitFromLeft"); break;
            case LevelControl.Direction.LEFT: objectForAnimationsAnimator.SetTrigger("GotHitFromRight"); break;
            case LevelControl.Direction.UP: objectForAnimationsAnimator.SetTrigger("GotHitFromDown"); break;
            case LevelControl.Direction.DOWN: objectForAnimationsAnimator.SetTrigger("GotHitFromUp"); break;
            default: break;
        }
    }

    /// <summary>
    /// Sends the chosen power prefab from powerGameObject to the target over particleTravelTime.
    /// Any animation type not listed keeps the default path loaded first.
    /// </summary>
    private IEnumerator CreateTargetedPowerEffect(float delay, AnimationType animationType, GameObject powerGameObject, GameObject targetGameObject, float particleTravelTime)
    {
        // The start position is read before the delay, so later movement of the source does not
        // change where the effect begins.
        Vector3 startingPos = powerGameObject.GetComponent<Transform>().position;
        yield return new WaitForSeconds(delay);
        GameObject powerEffectObject = Resources.Load<GameObject>("Prefabs/EffectPrefabs/Powers/HealingPower");
        switch (animationType)
        {
            case (AnimationType.HEALTH_POWER): powerEffectObject = Resources.Load<GameObject>("Prefabs/EffectPrefabs/Powers/Healing/HealingPower"); break;
            case (AnimationType.DAMAGE_POWER): powerEffectObject = Resources.Load<GameObject>("Prefabs/EffectPrefabs/Powers/DamageAll/DamagePower"); break;
            case (AnimationType.WEAPON_BUFF_POWER): powerEffectObject = Resources.Load<GameObject>("Prefabs/EffectPrefabs/Powers/CharacterWeaponBuff/WeaponBuff"); break;
            case (AnimationType.BONUS_BUFF_POWER): powerEffectObject = Resources.Load<GameObject>("Prefabs/EffectPrefabs/Powers/BonusBuff/BonusBuff"); break;
        }
        powerEffectObject.GetComponent<MoveGamobjectToTarget>().timeToMove = particleTravelTime;
        powerEffectObject.GetComponent<MoveGamobjectToTarget>().target = targetGameObject;
        Instantiate(powerEffectObject, startingPos, Quaternion.identity);
    }

    /// <summary>
    /// Starts from the shooter's cell, 0.2 to the left and 0.5 to the front. That position is taken
    /// before the delay, and the trail then flies to this card.
    /// </summary>
    private IEnumerator CreateArrowTrailEffect(float delay, CardData characterCardData, GameObject targetGameObject, float particleTravelTime)
    {
        Vector3 startingPos = cardDimentions.GetCardPositionDependingOnRowAndColumn(characterCardData.row, characterCardData.column) + new Vector3(0, 0, -0.5f); //bring to front
        startingPos -= new Vector3(0.2f, 0, 0);

        yield return new WaitForSeconds(delay);
        GameObject arrowTrailObject = SingletonMono<PrefabAndTextureHolder>.Instance.GetArrowTrail();
        arrowTrailObject.GetComponent<MoveGamobjectToTarget>().timeToMove = particleTravelTime;
        arrowTrailObject.GetComponent<MoveGamobjectToTarget>().target = targetGameObject;
        Instantiate(arrowTrailObject, startingPos, Quaternion.identity);
    }

    /// <summary>
    /// Same start rule as the arrow trail. DYNAMITE_WEAPON swaps in the dynamite trail, and every
    /// other weapon uses the bomb trail.
    /// </summary>
    private IEnumerator ThrowBombFromCharacterToTarget(float delay, CardData characterCardData, GameObject targetGameObject, float particleTravelTime, CARDS.CardSubType weponSubtype)
    {
        Vector3 startingPos = cardDimentions.GetCardPositionDependingOnRowAndColumn(characterCardData.row, characterCardData.column) + new Vector3(0, 0, -0.5f); //bring to front
        startingPos -= new Vector3(0.2f, 0, 0);

        yield return new WaitForSeconds(delay);
        GameObject bombTrailObject = SingletonMono<PrefabAndTextureHolder>.Instance.GetBombTrail();
        if (weponSubtype == CARDS.CardSubType.DYNAMITE_WEAPON)
        {
            bombTrailObject = SingletonMono<PrefabAndTextureHolder>.Instance.GetDynamiteTrail();
        }
        bombTrailObject.GetComponent<MoveGamobjectToTarget>().timeToMove = particleTravelTime;
        bombTrailObject.GetComponent<MoveGamobjectToTarget>().target = targetGameObject;
        Instantiate(bombTrailObject, startingPos, Quaternion.identity);
    }

    /// <summary>
    /// Both cells are read after the delay. The splash faces the line from the shooter, whose start
    /// is shifted 0.2 left, to this card, and subtracting 90 degrees turns atan2's result into the
    /// sprite's rotation. For example, a target straight to the right gives atan2 0 and so -90; the
    /// z difference does not change the angle.
    /// </summary>
    private IEnumerator ShowArrowHit(float delay, CardData characterCardData)
    {
        yield return new WaitForSeconds(delay);

        Vector3 startingPos = cardDimentions.GetCardPositionDependingOnRowAndColumn(characterCardData.row, characterCardData.column);
        Vector3 endPos = cardDimentions.GetCardPositionDependingOnRowAndColumn(thisCardData.row, thisCardData.column) + new Vector3(0, 0, -0.5f);
        startingPos -= new Vector3(0.2f, 0, 0);

        Vector3 direction = (endPos - startingPos).normalized;
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90;

        GameObject arrowHitSplashEffect = SingletonMono<PrefabAndTextureHolder>.Instance.GetArrowHit();
        Instantiate(arrowHitSplashEffect, endPos, Quaternion.Euler(new Vector3(0, 0, angle)));
    }

    private void ShowIceExplosion()
    {
        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject iceExplosion = SingletonMono<PrefabAndTextureHolder>.Instance.GetIceExplosion();
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0, 0, -0.5f);
        Instantiate(iceExplosion, position, Quaternion.identity);
    }

    private void ShowWaterExplosion()
    {
        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject waterExplosion = SingletonMono<PrefabAndTextureHolder>.Instance.GetWaterExplosion();
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0, 0, -0.5f);
        Instantiate(waterExplosion, position, Quaternion.identity);
    }

    private void ShowPoisonExplosion()
    {
        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject poisonExplosion = SingletonMono<PrefabAndTextureHolder>.Instance.GetpoisonExplosion();
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0, 0, -0.5f);
        Instantiate(poisonExplosion, position, Quaternion.identity);
    }

    private void ShowWaterFireOff()
    {
        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject waterFireOff = SingletonMono<PrefabAndTextureHolder>.Instance.GetWaterFireOff();
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0, 0, -0.5f);
        Instantiate(waterFireOff, position, Quaternion.identity);
    }

    private void ShowPhoenixEffect()
    {
        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject phoenixFireObject = SingletonMono<PrefabAndTextureHolder>.Instance.GetPhoenixFire();
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0, 0, -0.5f);
        Instantiate(phoenixFireObject, position, Quaternion.identity);
    }

    /// <summary>
    /// The angle is drawn at random from angle-40 up to angle+39, since the integer Range excludes
    /// its top. For example, angle 180 gives 140 to 219. The sparks use that angle minus 90.
    /// </summary>
    private IEnumerator ShowSliceAnimationAtAngleAfterDelay(float delay, int angle)
    {
        yield return new WaitForSeconds(delay);
        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject sliceAnimationSheet = SingletonMono<PrefabAndTextureHolder>.Instance.GetSlashSheet();
        GameObject sliceSparks = SingletonMono<PrefabAndTextureHolder>.Instance.GetSwordSparks();
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0, 0, -0.5f);
        int zRotation = Random.Range(angle - 40, angle + 40);
        Instantiate(sliceAnimationSheet, position, Quaternion.Euler(new Vector3(0, 0, zRotation)));
        Instantiate(sliceSparks, position, Quaternion.Euler(new Vector3(0, 0, zRotation - 90)));
    }

    /// <summary>
    /// The camera shakes first, then the mace effect spawns on this card's cell.
    /// </summary>
    private IEnumerator ShowMaceAnimationAfterDelay(float delay, int zeroForWhiteOneForRed)
    {
        yield return new WaitForSeconds(delay);
        ShowCameraShake2();
        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject maceEffect;
        if (zeroForWhiteOneForRed == 0)
        {
            maceEffect = SingletonMono<PrefabAndTextureHolder>.Instance.GetMaceEffect();
        }
        else
        {
            maceEffect = SingletonMono<PrefabAndTextureHolder>.Instance.GetmaceParticles();
        }
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0, 0, -0.5f);
        Instantiate(maceEffect, position, Quaternion.identity);
    }

    /// <summary>
    /// Schedules one grid step in the given direction after moveDelay. Any other direction value
    /// does nothing.
    /// </summary>
    public void Move(float moveDelay, LevelControl.Direction direction)
    {
        switch (direction)
        {
            case LevelControl.Direction.RIGHT:
                StartCoroutine(WaitAndExecuteNoParametersMethod(moveDelay, MoveRight));
                break;
            case LevelControl.Direction.LEFT:
                StartCoroutine(WaitAndExecuteNoParametersMethod(moveDelay, MoveLeft));
                break;
            case LevelControl.Direction.UP:
                StartCoroutine(WaitAndExecuteNoParametersMethod(moveDelay, MoveUp));
                break;
            case LevelControl.Direction.DOWN:
                StartCoroutine(WaitAndExecuteNoParametersMethod(moveDelay, MoveDown));
                break;
        }
    }

    private void Rotate90DegreesCW() // for axes
    {
        StartCoroutine(RotateMainSprite90DegreesCW(500));
    }

    /// <summary>
    /// The end position is worked out when the delay ends, from where the root is at that moment,
    /// so queued steps add up. Each step moves GetMoveYDistance at 4.3 units per second.
    /// </summary>
    private void MoveUp()
    {
        float moveDistance = cardDimentions.GetMoveYDistance();
        Vector3 endPos = rootObjectTransform.position + new Vector3(0f, moveDistance, 0f);
        StartCoroutine(MoveTransform(endPos, 4.3f));
    }

    /// <summary>
    /// Same as MoveUp along x, using GetMoveXDistance.
    /// </summary>
    private void MoveRight()
    {
        float moveDistance = cardDimentions.GetMoveXDistance();
        Vector3 endPos = rootObjectTransform.position + new Vector3(moveDistance, 0f, 0f);
        StartCoroutine(MoveTransform(endPos, 4.3f));
    }

    private void MoveLeft()
    {
        float moveDistance = cardDimentions.GetMoveXDistance();
        Vector3 endPos = rootObjectTransform.position + new Vector3(-1 * moveDistance, 0f, 0f);
        StartCoroutine(MoveTransform(endPos, 4.3f));
    }

    private void MoveDown()
    {
        float moveDistance = cardDimentions.GetMoveYDistance();
        Vector3 endPos = rootObjectTransform.position + new Vector3(0, -1 * moveDistance, 0f);
        StartCoroutine(MoveTransform(endPos, 4.3f));
    }

    /// <summary>
    /// Plays "Die" and removes the card from Graphics1's shared object list, so other code stops
    /// treating it as on the board. The object itself is destroyed elsewhere, for example by
    /// AnimateCardDying.
    /// </summary>
    private void ShowDeath()
    {
        objectForAnimationsAnimator.SetTrigger("Die");
        Graphics1.cardsGameObjectList.Remove(this.gameObject);
    }

    private void ShowTakeDamage()
    {
        objectForAnimationsAnimator.SetTrigger("TakeDamage");
    }

    private void ShowRebirth()
    {
        objectForAnimationsAnimator.SetTrigger("Reborn");
    }

    /// <summary>
    /// Fires the "MouseOver" trigger on the animation child.
    /// </summary>
    public void AnimateReactionWhenMouseOver()
    {
        objectForAnimationsAnimator.SetTrigger("MouseOver");
    }

    /// <summary>
    /// Both the pointed and queued states enable the frame with their own sprite. Neither puts back
    /// the Frame_main sprite loaded in Awake.
    /// </summary>
    public void ChangeFrameToPointed()
    {
        frameSpriteRenderer.enabled = true;
        frameSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Objects/Frame_qued");
    }

    /// <summary>
    /// Hides the frame. Its last sprite stays set for the next time it is enabled.
    /// </summary>
    public void ChangeFrameToUsual()
    {
        frameSpriteRenderer.enabled = false;
    }

    public void ChangeFrameToQued()
    {
        frameSpriteRenderer.enabled = true;
        frameSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Objects/Frame_clicked");
    }

    /// <summary>
    /// The character's frame is never changed here. Any other card shows the queued frame only
    /// while it is the static LevelControl.cardDataInQueToInteract, and otherwise hides its frame.
    /// </summary>
    public void RefreshFrameColor()
    {
        if (thisCardData.cardType != CARDS.CardType.CHARACTER)
        {
            if (LevelControl.cardDataInQueToInteract != thisCardData)
            {
                ChangeFrameToUsual();
            }
            else
            {
                ChangeFrameToQued();
            }
        }
    }

    public void ShowTurnAnimationWithDelay(float delay)
    {
        // Fires "Turn180" after the delay.
        StartCoroutine(WaitAndExecuteNoParametersMethod(delay, TurnCard));
    }

    private void TurnCard()
    {
        objectForAnimationsAnimator.SetTrigger("Turn180");
    }
}
