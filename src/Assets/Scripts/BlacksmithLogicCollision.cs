/*
 * Lets the blacksmith character keep up to three spare weapons in a side stack shown on screen,
 * besides the one it holds. Initiate caches the slot renderers and text meshes from menuManager
 * and builds the array, so it must run before any other method here. While there is room, weapon
 * bonus cards that hit an armed character go into the first empty slot instead of getting the base
 * handling. TakeWeaponFromtheArray hands the first filled slot to the character, and clicking a
 * slot swaps it with the held weapon. Every change to weaponArray ends with DrawWeaponSprites so
 * the display follows the data.
 */
using UnityEngine;

/// <summary>
/// Plain holder for one stack slot; a weaponType of CARDS.CardSubType.NULL marks the slot as empty,
/// and its strength is then kept at zero.
/// </summary>
public class Weapon
{
    public CARDS.CardSubType weaponType;
    public int weaponStrength;

    public Weapon()
    {
        
    }
}

public class BlacksmithLogicCollision : LogicCollision
{

    public override void Initiate()
    {
        spriteRenderer0 = menuManager.weapon0Sprite.GetComponent<SpriteRenderer>();
        spriteRenderer1 = menuManager.weapon1Sprite.GetComponent<SpriteRenderer>();
        spriteRenderer2 = menuManager.weapon2Sprite.GetComponent<SpriteRenderer>();

        textMesh0 = menuManager.weapon0Text.GetComponent<TextMesh>();
        textMesh1 = menuManager.weapon1Text.GetComponent<TextMesh>();
        textMesh2 = menuManager.weapon2Text.GetComponent<TextMesh>();

        // The array has exactly three entries; every slot method indexes 0 to 2 directly.
        weaponArray = new Weapon[3];

        // The slots are filled before the stack holder is shown, so DrawWeaponSprites never reads
        // a null entry.
        NullifyWeaponArray();


        menuManager.weaponStackHolder.SetActive(true);
    }

    /// <summary>
    /// Replaces all three slots with fresh empty Weapon objects instead of clearing the old ones,
    /// then redraws.
    /// </summary>
    public override void NullifyWeaponArray()
    {
        weaponArray[0] = new Weapon();
        weaponArray[1] = new Weapon();
        weaponArray[2] = new Weapon();

        weaponArray[0].weaponType = CARDS.CardSubType.NULL;
        weaponArray[0].weaponStrength = 0;
        weaponArray[1].weaponType = CARDS.CardSubType.NULL;
        weaponArray[1].weaponStrength = 0;
        weaponArray[2].weaponType = CARDS.CardSubType.NULL;
        weaponArray[2].weaponStrength = 0;

        DrawWeaponSprites();
    }

    public override void DrawWeaponSprites()
    {
        if (weaponArray[0].weaponType != CARDS.CardSubType.NULL)
        {
            // The sprite is loaded by the subtype's enum name, so each weapon subtype that can
            // enter a slot needs a sprite with that exact name under Resources/Textures/Cards.
            spriteRenderer0.sprite = Resources.Load<Sprite>("Textures/Cards/" + weaponArray[0].weaponType);

            menuManager.weapon0Text.SetActive(true);
            textMesh0.text = weaponArray[0].weaponStrength +"";
        }
        else
        {
            // An empty slot shows the EMPTY2 sprite and hides its strength text.
            spriteRenderer0.sprite = Resources.Load<Sprite>("Textures/Cards/" + "EMPTY2");

            menuManager.weapon0Text.SetActive(false);
        }


        if (weaponArray[1].weaponType != CARDS.CardSubType.NULL)
        {
            spriteRenderer1.sprite = Resources.Load<Sprite>("Textures/Cards/" + weaponArray[1].weaponType);

            menuManager.weapon1Text.SetActive(true);
            textMesh1.text = weaponArray[1].weaponStrength + "";
        }
        else
        {
            spriteRenderer1.sprite = Resources.Load<Sprite>("Textures/Cards/" + "EMPTY2");

            menuManager.weapon1Text.SetActive(false);
        }


        if (weaponArray[2].weaponType != CARDS.CardSubType.NULL)
        {
            spriteRenderer2.sprite = Resources.Load<Sprite>("Textures/Cards/" + weaponArray[2].weaponType);

            menuManager.weapon2Text.SetActive(true);
            textMesh2.text = weaponArray[2].weaponStrength + "";
        }
        else
        {
            spriteRenderer2.sprite = Resources.Load<Sprite>("Textures/Cards/" + "EMPTY2");

            menuManager.weapon2Text.SetActive(false);
        }
    }

    /// <summary>
    /// Fills the lowest-index empty slot; when all three hold a weapon, the call changes nothing
    /// but still redraws.
    /// </summary>
    public override void AddWeaponToWeaponArrayIfThereIsAnEmptySlot(CARDS.CardSubType weaponSubTypeX, int weaponStrengthX)
    {
        if (weaponArray[0].weaponType == CARDS.CardSubType.NULL)
        {
            weaponArray[0].weaponType = weaponSubTypeX;
            weaponArray[0].weaponStrength = weaponStrengthX;
        }
        else if (weaponArray[1].weaponType == CARDS.CardSubType.NULL)
        {
            weaponArray[1].weaponType = weaponSubTypeX;
            weaponArray[1].weaponStrength = weaponStrengthX;
        }
        else if (weaponArray[2].weaponType == CARDS.CardSubType.NULL)
        {
            weaponArray[2].weaponType = weaponSubTypeX;
            weaponArray[2].weaponStrength = weaponStrengthX;
        }

        DrawWeaponSprites();
    }


    /// <summary>
    /// Gives the character the first filled slot, checking in order 0, 1, 2, overwrites whatever
    /// weapon it held, and empties that slot; with no filled slot nothing happens, not even a
    /// redraw.
    /// </summary>
    public override void TakeWeaponFromtheArray()
    {
        CardData characterCardData = levelControl.logicData.characterCardData;


        if (weaponArray[0].weaponType != CARDS.CardSubType.NULL)
        {
            characterCardData.weaponSubTypeInPosession = weaponArray[0].weaponType;
            characterCardData.mainWeaponAttackValue = weaponArray[0].weaponStrength;
            weaponArray[0].weaponType = CARDS.CardSubType.NULL;
            weaponArray[0].weaponStrength = 0;

            DrawWeaponSprites();

            ShowCharacterResievingWeaponOrNotRecievingAnything(characterCardData);
        }
        else if (weaponArray[1].weaponType != CARDS.CardSubType.NULL)
        {
            characterCardData.weaponSubTypeInPosession = weaponArray[1].weaponType;
            characterCardData.mainWeaponAttackValue = weaponArray[1].weaponStrength;

            graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.CHARACTER_RECIEVED_NEW_WEAPON, 0));


            weaponArray[1].weaponType = CARDS.CardSubType.NULL;
            weaponArray[1].weaponStrength = 0;


            DrawWeaponSprites();

            ShowCharacterResievingWeaponOrNotRecievingAnything(characterCardData);
        }
        else if (weaponArray[2].weaponType != CARDS.CardSubType.NULL)
        {
            characterCardData.weaponSubTypeInPosession = weaponArray[2].weaponType;
            characterCardData.mainWeaponAttackValue = weaponArray[2].weaponStrength;
            graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.CHARACTER_RECIEVED_NEW_WEAPON, 0));

            weaponArray[2].weaponType = CARDS.CardSubType.NULL;
            weaponArray[2].weaponStrength = 0;

            DrawWeaponSprites();

            ShowCharacterResievingWeaponOrNotRecievingAnything(characterCardData);
        }
    }

    /// <summary>
    /// Picks the feedback from the attack value now set. Above zero plays the new-weapon and
    /// attack-up animations. Zero or less plays the broken-weapon and attack-down ones, as happens
    /// when an empty slot was taken.
    /// </summary>
    void ShowCharacterResievingWeaponOrNotRecievingAnything(CardData characterCardData)
    {
        if (characterCardData.mainWeaponAttackValue > 0)
        {
            graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.CHARACTER_RECIEVED_NEW_WEAPON, 0));
            graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.ATTACK_TEXT_INCREASE, 0));
        }
        else
        {
            graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.CHARACTER_USED_WEAPON_AND_IT_BROKE, 0));
            graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.ATTACK_TEXT_DECREASE, 0));
        }
    }

    /// <summary>
    /// Swaps the held weapon with slot numberStartingFrom0. Example: the character holds SWORD1 at
    /// 3 and slot 1 holds a weapon at 5; after the click the character has the 5 and slot 1 holds
    /// SWORD1 at 3. A held weapon with attack 0 is not stored, so the slot ends up empty.
    /// </summary>
    void ThisWeaponArraySlotWasClicked(int numberStartingFrom0)
    {
        CardData characterCardData = levelControl.logicData.characterCardData;

        // A spent weapon (attack 0) loses its subtype, so it counts as no weapon.
        if (characterCardData.mainWeaponAttackValue == 0)
        {
            characterCardData.weaponSubTypeInPosession = CARDS.CardSubType.NULL;
        }

        // The held weapon is copied out first because the character is overwritten from the slot,
        // and the slot is refilled afterwards.
        Weapon tempWeaponObjectForCharacterCardData = new Weapon();

        if (characterCardData.mainWeaponAttackValue > 0)
        {
            tempWeaponObjectForCharacterCardData.weaponType = characterCardData.weaponSubTypeInPosession;
            tempWeaponObjectForCharacterCardData.weaponStrength = characterCardData.mainWeaponAttackValue;
        }
        else
        {
            tempWeaponObjectForCharacterCardData.weaponType = CARDS.CardSubType.NULL;
            tempWeaponObjectForCharacterCardData.weaponStrength = 0;

        }



        // Clicking an empty slot leaves the character with NULL and 0, which plays the
        // broken-weapon animation below.
        levelControl.logicData.characterCardData.weaponSubTypeInPosession = weaponArray[numberStartingFrom0].weaponType;
        levelControl.logicData.characterCardData.mainWeaponAttackValue = weaponArray[numberStartingFrom0].weaponStrength;

        ShowCharacterResievingWeaponOrNotRecievingAnything(characterCardData);

        if (tempWeaponObjectForCharacterCardData.weaponStrength > 0)
        {
            weaponArray[numberStartingFrom0].weaponType = tempWeaponObjectForCharacterCardData.weaponType;
            weaponArray[numberStartingFrom0].weaponStrength = tempWeaponObjectForCharacterCardData.weaponStrength;
        }
        else
        {
            weaponArray[numberStartingFrom0].weaponType = CARDS.CardSubType.NULL;
            weaponArray[numberStartingFrom0].weaponStrength = 0;
        }



        DrawWeaponSprites();
    }

    /// <summary>
    /// Public entry points for the three on-screen slots; each passes its fixed index.
    /// </summary>
    public void BattleScreenWeapon0Clicked()
    {
        ThisWeaponArraySlotWasClicked(0);
    }

    public void BattleScreenWeapon1Clicked()
    {
        ThisWeaponArraySlotWasClicked(1);
    }

    public void BattleScreenWeapon2Clicked()
    {
        ThisWeaponArraySlotWasClicked(2);
    }


    /// <summary>
    /// Unarmed characters (attack 0 or less) and a full stack fall back to the base weapon bonus
    /// rule; otherwise the bonus card is banked. Example: with attack 2, slot 0 filled and slots 1
    /// and 2 empty, the card's subtype and bonus go into slot 1, its bonus is zeroed and it dies.
    /// </summary>
    public override void ClashWithWeaponBonus(CardData characterCard, CardData otherCard)
    {
        if (characterCard.mainWeaponAttackValue <= 0)
        {
            base.ClashWithWeaponBonus(characterCard, otherCard);
        }
        else if (weaponArray[0].weaponStrength > 0 && weaponArray[1].weaponStrength > 0 && weaponArray[2].weaponStrength > 0)
        {                
            base.ClashWithWeaponBonus(characterCard, otherCard);
        }
        else
        {
            SingletonMono<Sound>.Instance.PlayClashSound(0);

            AddWeaponToWeaponArrayIfThereIsAnEmptySlot(otherCard.cardSubType, otherCard.bonus);
            otherCard.bonus = 0;

            graphics.ExecuteCardAnimationForThisCardData(otherCard, new CardAnimationInstruction(CardGraphics.AnimationType.RECIEVED_DAMAGE_AND_DIED));
            otherCard.cardDied = true;
        }

    }

}
