/*
 * Acts as the card catalogue for a level: it defines every card kind and subtype and groups the
 * subtypes into lists. It holds per-subtype tables for level ranges, chest-conversion chances and
 * sprite size, and it sets and changes the numbers on CardData objects. Awake caches three sibling
 * components, and FillConnections(level) must run next: it rebuilds every list and the table of
 * subtypes available at each card level, and the lookups depend on that table. Random picks go
 * through FindAvailableRandomSubTypeOfChosenTypeClosestToThisCardLevel.
 * PopulateHealthAndBonusDependingOnTypeAndSubtype gives a card its starting stats, and
 * ChangeCardDataOnReborn turns a card into whatever replaces it, most often a coin.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The component gets LevelControl, Graphics1 and LevelsData with GetComponent, so all three must
/// sit on the same GameObject as this one. Otherwise the cached references are null and the methods
/// that use them throw.
/// </summary>
public class CARDS : MonoBehaviour {
    
    //------------------------------------------enemies
    public List<CardSubType> charactersList;      

    /// <summary>
    /// Holds every enemy subtype. It is used to classify a subtype as ENEMY, and
    /// FindAvailableRandomSubTypeOfChosenTypeClosestToThisCardLevel intersects it with the level's
    /// available subtypes to pick random enemies.
    /// </summary>
    public List<CardSubType> enemiesList;

    //------------------------------------------special
    public List<CardSubType> healthList;
    /// <summary>
    /// All weapon subtypes a card can hold. It is the list used for WEAPON classification and for
    /// random weapon picks, so a weapon subtype left out of it is never chosen at random.
    /// </summary>
    public List<CardSubType> weaponList;
    /// <summary>
    /// Holds the four *_WEAPON bomb and dynamite subtypes. These are separate from weaponList, and
    /// nothing here adds them to it.
    /// </summary>
    public List<CardSubType> grenadierExplodingWeaponList;

    //------------------------------------------weapons
    public List<CardSubType> SwordList;
    public List<CardSubType> MaceList;
    /// <summary>
    /// Holds the trap bombs (BOMB, BOMB_GOOD, BOMB_POISON, DYNAMITE), not the *_WEAPON subtypes.
    /// The TRAP branch of PopulateHealthAndBonusDependingOnTypeAndSubtype reads it to give these
    /// traps their random health.
    /// </summary>
    public List<CardSubType> BombsList;
    public List<CardSubType> ThrowingKnivesList;
    public List<CardSubType> BowList;
    public List<CardSubType> ShieldList;
    public List<CardSubType> WandList;

    //------------------------------------------traps
    public List<CardSubType> trapList;

    //------------------------------------------bonuses
    public List<CardSubType> hpIncreaseList;

    /// <summary>
    /// Holds only COIN. Classification tests COIN directly, and this list serves only as the
    /// random-pick filter for the COIN type.
    /// </summary>
    public List<CardSubType> coinList;

    /// <summary>
    /// Rare bonus subtypes, including CHEST_RARE and EMPTY. Any subtype here classifies as
    /// RARE_BONUS, and in the RARE_BONUS branch EMPTY alone gets a zero bonus.
    /// </summary>
    public List<CardSubType> rareBonusList;
    /// <summary>
    /// The ten conversion cards. ChangeCardDataOnReborn turns the evil characters into the one
    /// matching each character.
    /// </summary>
    public List<CardSubType> conversionCardsList;

    //----------------------------------------- LIST ALL CARDS AVAILABLE IN DIFFERENT LEVELS
    public List<CardSubType>[] availableSubTypesOfThisCardLevel;

    //--------------------------------------------------
    private LevelControl levelControl;
    /// <summary>
    /// Used only to start card animations: the healing effect, clearing constant effects, and the
    /// phoenix effect.
    /// </summary>
    private Graphics1 graphics;
    /// <summary>
    /// Supplies the array of subtypes allowed in a level, which
    /// CreateListsOfAvailableSubTypesByCardLevels filters by card level.
    /// </summary>
    private LevelsData levelsData;

    //-----------------------------------------------additional specifications

    public List<CardSubType> listOfAllRotatingTraps;
    
    /// <summary>
    /// Overlaps listOfAllRotatingTraps. The four rotating cannons belong to both, plus FIRE_TRAP.
    /// </summary>
    public List<CardSubType> listOfAllFireTraps;

    /// <summary>
    /// CHEST_GOOD and CHEST_BAD. A subtype found here classifies as CHEST, and
    /// ChangeCardDataOnReborn opens both into their stored next type and subtype.
    /// </summary>
    public List<CardSubType> listOfAllContainers;

    public List<CardSubType> listOfAllBats;

    /// <summary>
    /// The three snake subtypes. Each gets a third of its card level as health, with a minimum of
    /// 1.
    /// </summary>
    public List<CardSubType> listOfSnakes;

    public List<CardSubType> listOfSkeletons;

    /// <summary>
    /// Mixes enemies (BAT_ELECTRIC, the two electric skeletons, MONSTER_15) with the
    /// FOLDING_SPIKES_ELECTRIC trap, so membership does not imply a card type.
    /// </summary>
    public List<CardSubType> listOfElectricCards;

    //--------------------------------------------------
    public enum CardType { NULL, CHARACTER, ENEMY, HEALTH, WEAPON, TRAP, MAX_HEALTH_INCREASE, COIN, RARE_BONUS, CHEST, CONVERSION_CARD }   // WHAT TYPE OF CARD SHOULD IT BE
    /// <summary>
    /// FIRE comes first and so has the value 0, which means a MaterialType that was never assigned
    /// reads as FIRE, not NULL. PopulateHealthAndBonusDependingOnTypeAndSubtype sets NULL
    /// explicitly before any branch chooses a material.
    /// </summary>
    public enum MaterialType { FIRE, ICE, NULL}

    //======================================================
    public enum CardSubType {
        NULL, 

        /// <summary>
        /// The characters are in the same order as the IDs 0 to 9 in GetCharacterSubTypeBasedOnID,
        /// and the same order as the EVIL_ and CONVERSION_CARD_ members further down.
        /// </summary>
        CHARACTER_KNIGHT = 1, CHARACTER_MAGE, CHARACTER_VIKING, CHARACTER_ROGUE, CHARACTER_VAMPIRE, CHARACTER_CACTUS, CHARACTER_THIEF, CHARACTER_BLACKSMITH, CHARACTER_ALCHEMIST, CHARACTER_GRENADIER,
        SKELETON, SKELETON_2, SKELETON_ZOMBIE, SKELETON_WITH_HORNS, SKELETON_ARCHER, BAT, BAT_WITH_HEALING, BAT_WITH_BOMB, BAT_WITH_BLUE_POTION, BAT_WITH_POISON_BOMB,
        BAT_WITH_BLINDNESS_POTION, BAT_WITH_INVINCIBILITY_POTION, BAT_ALBINO, BAT_ELECTRIC, PIG, MUSHROOM, MUSHROOM_WITHOUT_HAT, BLUE_MONSTER, HEADCRAB, MAGE_HEALING_OTHERS, 
        MAGE_HEALING_SELF, MAGE_TELEPORT, SNAKE, SNAKE_2, SNAKE_3, SPIDER, STORM_BIG, ZOMBIE_WITH_HEADCRAB, ZOMBIE_WITHOUT_HEADCRAB, ZOMBIE_WITH_MASK, 
        ZOMBIE_WITHOUT_MASK, ZOMBIE_BIG_AND_DECAYING, KNIGHT_GREY, FLY, MOUTH, JELLYFISH, PHOENIX, TREE, TREE2, TREE3, TREE4 ,TREE5, TREE6, WOODEN_TOTEM, ICE_1, FIRE_1, CACTUS, 
        CRYING_MAN, SMALL_ONE, SCAR_ZOMBIE, MOUSE, MOUSE_2, GOBLIN, CTHULHU, MOUTH_CORROSION, NARROW_MOUTH, KNIGHT_WITH_THE_SHIELD, OCTOSPHERE, PHOENIX_EGG, NINJA,
        EVIL_KNIGHT, EVIL_MAGE, EVIL_VIKING, EVIL_ROGUE, EVIL_VAMPIRE, EVIL_CACTUS, EVIL_THIEF, EVIL_BLACKSMITH, EVIL_ALCHEMIST, EVIL_GRENADIER, EYE_SMALL, EYE_BIG, MIMIC_CHEST, MIMIC_CHEST_OPENED,

        PIG_DARK, JELLYFISH_2, JELLYFISH_WATER, SKELETON_OLD, SKELETON_OLD_2, SKELETON_OLD_HORNS, SKELETON_OLD_HORNS_2, SKELETON_ELECTRIC, SKELETON_HORNS_ELECTRIC, NECROMANCER, FISH_EVIL, KNIGHT_CREEP, 
        KNIGHT_WIERDO, ZOMBIE_2, ZOMBIE_EXPLODING, GHOST, GHOST_OLD, MONSTER_01, MONSTER_02, MONSTER_03, MONSTER_04, MONSTER_05, 
        MONSTER_06, MONSTER_07, MONSTER_08, MONSTER_09, MONSTER_10, MONSTER_11, MONSTER_12, MONSTER_13, MONSTER_14, MONSTER_15, 
        MONSTER_16, MONSTER_17, MONSTER_18, MONSTER_19, MONSTER_20, MONSTER_21, MONSTER_22, MONSTER_23, MONSTER_24, MONSTER_25, 
        MONSTER_FIRE_PROTECTION_SWORD, MONSTER_POISON_PROTECTION_SWORD, MONSTER_SPIKES_PROTECTION_SWORD, THREE_EYED_MONSTER_3, 
        THREE_EYED_MONSTER_2, THREE_EYED_MONSTER_1, THREE_EYED_MONSTER_0,  MONSTER_26, MONSTER_27, FIRE_STARTER,

        /// <summary>
        /// The health group. SWITCH_PLACES sits here and is treated as a health card throughout.
        /// </summary>
        HEALTH_SMALL, HEALTH_LARGE, GRADUAL_HEALTH_INCREASE_SMALL, GRADUAL_HEALTH_INCREASE_LARGE, HEALTH_OVER_LIMIT, HEALTH_RECHARGABLE, SWITCH_PLACES,

        /// <summary>
        /// The weapon group runs from SWORD1 down to SWORD_OF_SPIKES_PROTECTION. The *_WEAPON bombs
        /// belong to it by position but are kept out of weaponList.
        /// </summary>
        SWORD1, SWORD2, SWORD_POISONED, SWORD_POISONED_2, SWORD_HEALING, SWORD_VAMPIRE, SWORD_HOOK,
        WAND_FIRE, WAND_FIRE_SPECIAL, WAND_ICE, WAND_POISONED, WAND_HEALING, WAND_WATER,
        MACE_1, HAMMER, HAMMER_ELECTRIC,
        THROWING_KNIFE, THROWING_KNIFE_POISONED,
        BOW_1, BOW_POISON, BOW_ELECTRIC,
        SHIELD, SWORD_HURRICANE, SWORD_CHARGING_0, SWORD_CHARGING_1, SWORD_CHARGING_2, SWORD_CHARGING_3, SWORD_VIKING,
        BOMB_POISON_WEAPON, BOMB_WEAPON, BOMB_WEAPON_DISABLED, DYNAMITE_WEAPON, BOMB_GOOD_WEAPON,
        SWORD_OF_TELEPORTATION, SWORD_OF_FIRE_PROTECTION, SWORD_OF_POISON_PROTECTION, SWORD_OF_SPIKES_PROTECTION,

        /// <summary>
        /// The trap group. BOMB, BOMB_GOOD, BOMB_POISON and DYNAMITE are traps, unlike the *_WEAPON
        /// subtypes above.
        /// </summary>
        BOMB, BOMB_GOOD, BOMB_POISON, DYNAMITE,
        FOLDING_SPIKES, FOLDING_SPIKES_POISONED, FOLDING_SPIKES_POISONED_PURPLE, FOLDING_SPIKES_ELECTRIC,
        ROTATING_SPIKES_1, ROTATING_SPIKES_2_1, ROTATING_SPIKES_2_2, ROTATING_SPIKES_3,
        ROTATING_CANNON_1, ROTATING_CANNON_2_1, ROTATING_CANNON_2_2, ROTATING_CANNON_3,
        POISON_BOTTLE_SMALL, POISON_BOTTLE_BIG, BLINDNESS_POTION_SMALL, BLINDNESS_POTION_BIG,
        EVIL_POTION_TO_1_HP, EVIL_POTION_MINUS_MAX, EVIL_POTION_TO_HALF_HP,
        FIRE_TRAP,

        MAX_HEALTH_INCREASE,

        /// <summary>
        /// COIN is its own card type. The rare bonuses that follow end with CHEST_RARE, which is a
        /// rare bonus and not a container.
        /// </summary>
        COIN,
        SHUFFLE, ORE, ORE_B, RUBY, SAPPHIRE, EMPTY, HURRICANE, FIRE_STORM_SPELL, PORTAL, POTION_OF_INVINCIBILITY, CHEST_RARE,
        
        CHEST_GOOD, CHEST_BAD,
        
        /// <summary>
        /// One conversion card per character, in the CHARACTER_ order.
        /// </summary>
        CONVERSION_CARD_KNIGHT, CONVERSION_CARD_MAGE, CONVERSION_CARD_VIKING, CONVERSION_CARD_ROGUE, CONVERSION_CARD_VAMPIRE, 
        CONVERSION_CARD_CACTUS, CONVERSION_CARD_THIEF, CONVERSION_CARD_BLACKSMITH, CONVERSION_CARD_ALCHEMIST, CONVERSION_CARD_GRENADIER,
    }

    //========================================================================
    public CardType GetCardTypeBasedOnCardSubType(CardSubType subType) {
        // The lists are tested in a fixed order and the first hit wins, so a subtype placed in two
        // lists would take the earlier list's type. For example, SWITCH_PLACES is only in
        // healthList and so returns HEALTH. The method reads the lists Initialize builds, so it
        // belongs after FillConnections.
        if (weaponList.Contains(subType)) {
            return CardType.WEAPON;
        } else if (enemiesList.Contains(subType)) {
            return CardType.ENEMY;
        } else if (charactersList.Contains(subType)) {
            return CardType.CHARACTER;
        } else if (healthList.Contains(subType)) {
            return CardType.HEALTH;
        } else if (trapList.Contains(subType)) {
            return CardType.TRAP;
        } else if (rareBonusList.Contains(subType)) {
            return CardType.RARE_BONUS;
        } else if (subType == CardSubType.COIN) {
            return CardType.COIN;
        } else if (listOfAllContainers.Contains(subType)) {
            return CardType.CHEST;
        } else if (conversionCardsList.Contains(subType)) {
            return CardType.CONVERSION_CARD;
        } else if (hpIncreaseList.Contains(subType)) {
            return CardType.MAX_HEALTH_INCREASE;
        } else {
            // Reached by any subtype that is in none of the lists, such as CardSubType.NULL. It
            // logs and returns CardType.NULL instead of throwing.
            Debug.Log("ERROR: could not determine subtype from type");
            return CardType.NULL;
        }
    }

    //========================================================================
    public CardSubType GetStartingWeaponBasedOnCharacter(CardSubType characterSubType, int level) {
        // Level 13 overrides the character choice: every character starts with HAMMER there,
        // whatever characterSubType says.
        if (level == 13) {
            return CardSubType.HAMMER;
        }

        // Maps each of the ten characters to its starting weapon. KNIGHT gets SWORD2, and VIKING
        // and BLACKSMITH both get SWORD1.
        switch (characterSubType) {
            case CardSubType.CHARACTER_KNIGHT:
                return CardSubType.SWORD2;
                break;
            case CardSubType.CHARACTER_MAGE:
                return CardSubType.WAND_FIRE;
                break;
            case CardSubType.CHARACTER_VIKING:
                return CardSubType.SWORD1;
                break;
            case CardSubType.CHARACTER_ROGUE:
                return CardSubType.SWORD_POISONED;
                break;
            case CardSubType.CHARACTER_VAMPIRE:
                return CardSubType.SWORD_VAMPIRE;
                break;
            case CardSubType.CHARACTER_CACTUS:
                return CardSubType.MACE_1;
                break;
            case CardSubType.CHARACTER_THIEF:
                return CardSubType.BOW_1;
                break;
            case CardSubType.CHARACTER_BLACKSMITH:
                return CardSubType.SWORD1;
                break;
            case CardSubType.CHARACTER_ALCHEMIST:
                return CardSubType.SWORD_POISONED_2;
                break;
            case CardSubType.CHARACTER_GRENADIER:
                return CardSubType.BOMB_WEAPON;
                break;
        }

        // Any subtype that is not a character, including NULL, falls through to SWORD1.
        return CardSubType.SWORD1;
    }

    //========================================================================
    void Awake() {
        // All three lookups assume the components are already attached. They run once when the
        // object wakes, before any later call to FillConnections can use them.
        levelControl = GetComponent<LevelControl>();
        graphics = GetComponent<Graphics1>();
        levelsData = GetComponent <LevelsData>();
    }

    //========================================================================
    public void FillConnections(int level) {
        // The public entry point for building the catalogue of a level. Calling it again for
        // another level rebuilds every list and the availability table from scratch.
        Initialize(level);
    }

    //========================================================================
    void Initialize(int level) {
        // Each list is replaced by a new instance rather than cleared. Any contents set in the
        // Inspector are discarded, and code holding a reference to an old list keeps seeing the
        // old contents.
        coinList = new List<CardSubType>() { CardSubType.COIN };

        // Membership here decides both RARE_BONUS classification and the random rare bonus pool,
        // filtered by the level ranges in GetcardLevelRange.
        rareBonusList = new List<CardSubType>() { CardSubType.SHUFFLE, CardSubType.ORE, CardSubType.ORE_B, CardSubType.RUBY, 
            CardSubType.SAPPHIRE, CardSubType.EMPTY, CardSubType.HURRICANE, CardSubType.FIRE_STORM_SPELL, CardSubType.PORTAL, 
            CardSubType.POTION_OF_INVINCIBILITY, CardSubType.CHEST_RARE};

        conversionCardsList = new List<CardSubType>() {CardSubType.CONVERSION_CARD_KNIGHT, CardSubType.CONVERSION_CARD_MAGE, 
            CardSubType.CONVERSION_CARD_VIKING, CardSubType.CONVERSION_CARD_ROGUE, CardSubType.CONVERSION_CARD_VAMPIRE, 
            CardSubType.CONVERSION_CARD_CACTUS, CardSubType.CONVERSION_CARD_THIEF, CardSubType.CONVERSION_CARD_BLACKSMITH, 
            CardSubType.CONVERSION_CARD_ALCHEMIST, CardSubType.CONVERSION_CARD_GRENADIER
        };

        // Holds all traps, including the evil potions and poison or blindness bottles. Both the
        // TRAP health rules and random trap picks rely on it.
        trapList = new List<CardSubType>() { CardSubType.BOMB, CardSubType.DYNAMITE, CardSubType.BOMB_GOOD, CardSubType.BOMB_POISON, 
        CardSubType.FOLDING_SPIKES, CardSubType.FOLDING_SPIKES_POISONED, CardSubType.FOLDING_SPIKES_POISONED_PURPLE, CardSubType.FOLDING_SPIKES_ELECTRIC, 
            CardSubType.FIRE_TRAP, CardSubType.ROTATING_SPIKES_1,
        CardSubType.ROTATING_SPIKES_2_1, CardSubType.ROTATING_SPIKES_2_2, CardSubType.ROTATING_SPIKES_3, CardSubType.ROTATING_CANNON_1,
        CardSubType.ROTATING_CANNON_2_1, CardSubType.ROTATING_CANNON_2_2, CardSubType.ROTATING_CANNON_3, CardSubType.POISON_BOTTLE_SMALL, CardSubType.POISON_BOTTLE_BIG, CardSubType.BLINDNESS_POTION_SMALL, 
            CardSubType.BLINDNESS_POTION_BIG, CardSubType.EVIL_POTION_TO_1_HP, CardSubType.EVIL_POTION_TO_HALF_HP, CardSubType.EVIL_POTION_MINUS_MAX
        };

        hpIncreaseList = new List<CardSubType>() { CardSubType.MAX_HEALTH_INCREASE };

        // WAND_WATER is not among the members, so it gets no family list here.
        WandList = new List<CardSubType>() { CardSubType.WAND_FIRE, CardSubType.WAND_FIRE_SPECIAL, CardSubType.WAND_ICE, 
            CardSubType.WAND_POISONED, CardSubType.WAND_HEALING
        };

        // Seventeen sword subtypes, including the four charging stages and the three protection
        // swords.
        SwordList = new List<CardSubType>() { CardSubType.SWORD1, CardSubType.SWORD2, CardSubType.SWORD_POISONED, CardSubType.SWORD_POISONED_2, 
            CardSubType.SWORD_HEALING, CardSubType.SWORD_VAMPIRE, CardSubType.SWORD_HURRICANE, CardSubType.SWORD_CHARGING_0, CardSubType.SWORD_CHARGING_1, 
            CardSubType.SWORD_CHARGING_2, CardSubType.SWORD_CHARGING_3, CardSubType.SWORD_VIKING, CardSubType.SWORD_HOOK, CardSubType.SWORD_OF_TELEPORTATION,
        CardSubType.SWORD_OF_FIRE_PROTECTION, CardSubType.SWORD_OF_POISON_PROTECTION, CardSubType.SWORD_OF_SPIKES_PROTECTION};

        MaceList = new List<CardSubType>() {CardSubType.MACE_1, CardSubType.HAMMER, CardSubType.HAMMER_ELECTRIC};

        BombsList = new List<CardSubType>() {CardSubType.BOMB, CardSubType.BOMB_GOOD, CardSubType.BOMB_POISON, CardSubType.DYNAMITE};

        ThrowingKnivesList = new List<CardSubType>() {CardSubType.THROWING_KNIFE, CardSubType.THROWING_KNIFE_POISONED};

        BowList = new List<CardSubType>() { CardSubType.BOW_1, CardSubType.BOW_ELECTRIC, CardSubType.BOW_POISON };

        ShieldList = new List<CardSubType>() { CardSubType.SHIELD };

        // The master weapon list. BOMB_WEAPON_DISABLED is a member, while the other *_WEAPON bombs
        // stay in grenadierExplodingWeaponList.
        weaponList = new List<CardSubType>() { CardSubType.SWORD1, CardSubType.SWORD2, CardSubType.SWORD_POISONED, CardSubType.SWORD_POISONED_2, 
            CardSubType.SWORD_HEALING, CardSubType.SWORD_VAMPIRE, CardSubType.SWORD_OF_TELEPORTATION, CardSubType.WAND_FIRE, CardSubType.WAND_FIRE_SPECIAL,
            CardSubType.WAND_POISONED, CardSubType.WAND_HEALING, CardSubType.WAND_ICE, CardSubType.MACE_1, CardSubType.HAMMER, CardSubType.HAMMER_ELECTRIC, 
            CardSubType.THROWING_KNIFE, CardSubType.THROWING_KNIFE_POISONED, CardSubType.BOW_1, CardSubType.BOW_ELECTRIC, CardSubType.BOW_POISON, CardSubType.SHIELD, 
            CardSubType.SWORD_HURRICANE, CardSubType.SWORD_CHARGING_0, CardSubType.SWORD_CHARGING_1, CardSubType.SWORD_CHARGING_2, CardSubType.SWORD_CHARGING_3, 
            CardSubType.SWORD_VIKING, CardSubType.BOMB_WEAPON_DISABLED, CardSubType.SWORD_HOOK, CardSubType.SWORD_OF_FIRE_PROTECTION, 
            CardSubType.SWORD_OF_POISON_PROTECTION, CardSubType.SWORD_OF_SPIKES_PROTECTION
        };

        grenadierExplodingWeaponList = new List<CardSubType>() { CardSubType.BOMB_POISON_WEAPON, CardSubType.BOMB_WEAPON, CardSubType.DYNAMITE_WEAPON, 
        CardSubType.BOMB_GOOD_WEAPON};

        // SWITCH_PLACES is a member, so the HEALTH branch gives it a bonus of 1 to 4.
        healthList = new List<CardSubType>() { CardSubType.HEALTH_SMALL, CardSubType.HEALTH_LARGE, CardSubType.GRADUAL_HEALTH_INCREASE_SMALL, 
            CardSubType.GRADUAL_HEALTH_INCREASE_LARGE, CardSubType.HEALTH_OVER_LIMIT, CardSubType.HEALTH_RECHARGABLE, CardSubType.SWITCH_PLACES
        };

        // The largest list. Enemy classification and random enemy selection both depend on a
        // subtype being here, and a subtype is only picked at card levels inside its range in
        // GetcardLevelRange.
        enemiesList = new List<CardSubType>() { CardSubType.SKELETON, CardSubType.SKELETON_2, CardSubType.SKELETON_ELECTRIC, CardSubType.SKELETON_HORNS_ELECTRIC,
            CardSubType.SKELETON_ZOMBIE, CardSubType.SKELETON_WITH_HORNS, CardSubType.SKELETON_ARCHER, CardSubType.BAT, CardSubType.BAT_WITH_HEALING, 
            CardSubType.BAT_WITH_BLUE_POTION, CardSubType.BAT_WITH_POISON_BOMB, CardSubType.BAT_WITH_BOMB, CardSubType.BAT_WITH_BLINDNESS_POTION, 
            CardSubType.BAT_WITH_INVINCIBILITY_POTION, CardSubType.BAT_ALBINO, CardSubType.BAT_ELECTRIC, CardSubType.PIG, CardSubType.PIG_DARK, CardSubType.JELLYFISH_2, CardSubType.JELLYFISH_WATER,
            CardSubType.SKELETON_OLD, CardSubType.SKELETON_OLD_2, CardSubType.SKELETON_OLD_HORNS, CardSubType.SKELETON_OLD_HORNS_2, CardSubType.NECROMANCER, CardSubType.EVIL_KNIGHT, CardSubType.EVIL_MAGE, CardSubType.EVIL_VIKING,
            CardSubType.EVIL_ROGUE, CardSubType.EVIL_VAMPIRE, CardSubType.EVIL_CACTUS, CardSubType.EVIL_THIEF, CardSubType.EVIL_BLACKSMITH, CardSubType.EVIL_ALCHEMIST,
            CardSubType.EVIL_GRENADIER, CardSubType.MUSHROOM, CardSubType.MUSHROOM_WITHOUT_HAT, CardSubType.BLUE_MONSTER, CardSubType.HEADCRAB, CardSubType.MAGE_HEALING_OTHERS, 
            CardSubType.MAGE_HEALING_SELF, CardSubType.MAGE_TELEPORT, CardSubType.SNAKE, CardSubType.SNAKE_2, CardSubType.SNAKE_3, CardSubType.SPIDER, CardSubType.STORM_BIG,
            CardSubType.ZOMBIE_WITH_HEADCRAB, CardSubType.ZOMBIE_WITHOUT_HEADCRAB, CardSubType.ZOMBIE_WITH_MASK, CardSubType.ZOMBIE_WITHOUT_MASK, 
            CardSubType.ZOMBIE_BIG_AND_DECAYING, CardSubType.KNIGHT_GREY, CardSubType.FLY, CardSubType.MOUTH, CardSubType.JELLYFISH, CardSubType.PHOENIX, CardSubType.TREE,
            CardSubType.TREE2, CardSubType.TREE3, CardSubType.TREE4, CardSubType.TREE5, CardSubType.TREE6, CardSubType.WOODEN_TOTEM, CardSubType.ICE_1, CardSubType.FIRE_1, CardSubType.CACTUS, CardSubType.CRYING_MAN,
            CardSubType.SMALL_ONE, CardSubType.SCAR_ZOMBIE, CardSubType.MOUSE, CardSubType.MOUSE_2, 
            CardSubType.MOUTH_CORROSION, CardSubType.GOBLIN, CardSubType.CTHULHU, CardSubType.NARROW_MOUTH, CardSubType.KNIGHT_WITH_THE_SHIELD, CardSubType.OCTOSPHERE, 
            CardSubType.PHOENIX_EGG, CardSubType.NINJA, CardSubType.EYE_SMALL, CardSubType.EYE_BIG, CardSubType.MIMIC_CHEST, CardSubType.MIMIC_CHEST_OPENED, 
            CardSubType.FISH_EVIL, CardSubType.KNIGHT_CREEP, CardSubType.KNIGHT_WIERDO, CardSubType.ZOMBIE_2, CardSubType.ZOMBIE_EXPLODING, CardSubType.GHOST, CardSubType.GHOST_OLD,
            CardSubType.MONSTER_01, CardSubType.MONSTER_02, CardSubType.MONSTER_03, 
            CardSubType.MONSTER_04, CardSubType.MONSTER_05, CardSubType.MONSTER_06, CardSubType.MONSTER_07, CardSubType.MONSTER_08, 
            CardSubType.MONSTER_09, CardSubType.MONSTER_10, CardSubType.MONSTER_11, CardSubType.MONSTER_12, CardSubType.MONSTER_13,
            CardSubType.MONSTER_14, CardSubType.MONSTER_15, CardSubType.MONSTER_16, CardSubType.MONSTER_17, CardSubType.MONSTER_18, 
            CardSubType.MONSTER_19, CardSubType.MONSTER_20, CardSubType.MONSTER_21, CardSubType.MONSTER_22, CardSubType.MONSTER_23, 
            CardSubType.MONSTER_24, CardSubType.MONSTER_25, CardSubType.MONSTER_FIRE_PROTECTION_SWORD, CardSubType.MONSTER_POISON_PROTECTION_SWORD,
            CardSubType.MONSTER_SPIKES_PROTECTION_SWORD, CardSubType.THREE_EYED_MONSTER_3, CardSubType.THREE_EYED_MONSTER_2, CardSubType.THREE_EYED_MONSTER_1, 
            CardSubType.THREE_EYED_MONSTER_0, CardSubType.MONSTER_26, CardSubType.MONSTER_27, CardSubType.FIRE_STARTER };

        charactersList = new List<CardSubType>() { CardSubType.CHARACTER_KNIGHT, CardSubType.CHARACTER_MAGE, CardSubType.CHARACTER_VIKING, 
            CardSubType.CHARACTER_ROGUE, CardSubType.CHARACTER_VAMPIRE, CardSubType.CHARACTER_CACTUS, CardSubType.CHARACTER_THIEF, CardSubType.CHARACTER_BLACKSMITH,
            CardSubType.CHARACTER_ALCHEMIST, CardSubType.CHARACTER_GRENADIER
        };

        // Both rotating trap families, four spikes and four cannons.
        listOfAllRotatingTraps = new List<CardSubType>() { 
            CardSubType.ROTATING_SPIKES_1, CardSubType.ROTATING_SPIKES_2_1, CardSubType.ROTATING_SPIKES_2_2, CardSubType.ROTATING_SPIKES_3,
            CardSubType.ROTATING_CANNON_1, CardSubType.ROTATING_CANNON_2_1, CardSubType.ROTATING_CANNON_2_2, CardSubType.ROTATING_CANNON_3
        };

        // The rotating cannons count as fire traps together with FIRE_TRAP.
        listOfAllFireTraps = new List<CardSubType>() {
            CardSubType.ROTATING_CANNON_1, CardSubType.ROTATING_CANNON_2_1, CardSubType.ROTATING_CANNON_2_2, CardSubType.ROTATING_CANNON_3, CardSubType.FIRE_TRAP
        };

        // Only these two subtypes classify as CHEST.
        listOfAllContainers= new List<CardSubType>() {
            CardSubType.CHEST_GOOD, CardSubType.CHEST_BAD
        };

        // The nine bat subtypes.
        listOfAllBats = new List<CardSubType>() {
            CardSubType.BAT, CardSubType.BAT_WITH_BLUE_POTION, CardSubType.BAT_WITH_BOMB, CardSubType.BAT_WITH_HEALING,
            CardSubType.BAT_WITH_POISON_BOMB, CardSubType.BAT_WITH_BLINDNESS_POTION, CardSubType.BAT_WITH_INVINCIBILITY_POTION,
            CardSubType.BAT_ALBINO, CardSubType.BAT_ELECTRIC
        };

        listOfSnakes = new List<CardSubType>() {
            CardSubType.SNAKE, CardSubType.SNAKE_2, CardSubType.SNAKE_3
        };

        // Eleven skeleton subtypes, both the regular and the old families.
        listOfSkeletons = new List<CardSubType>() {
            CardSubType.SKELETON, CardSubType.SKELETON_2, CardSubType.SKELETON_OLD, CardSubType.SKELETON_OLD_2, CardSubType.SKELETON_ZOMBIE,
            CardSubType.SKELETON_OLD_HORNS, CardSubType.SKELETON_OLD_HORNS_2, CardSubType.SKELETON_WITH_HORNS, CardSubType.SKELETON_ARCHER,
            CardSubType.SKELETON_ELECTRIC, CardSubType.SKELETON_HORNS_ELECTRIC
        };

        // Five subtypes of mixed card types that share the electric trait.
        listOfElectricCards = new List<CardSubType>() {
             CardSubType.BAT_ELECTRIC, CardSubType.SKELETON_ELECTRIC, CardSubType.SKELETON_HORNS_ELECTRIC, CardSubType.MONSTER_15, 
            CardSubType.FOLDING_SPIKES_ELECTRIC
        };

        // Must be allocated before CreateListsOfAvailableSubTypesByCardLevels writes into it. The
        // size of 1000 fixes the highest usable card level at 999.
        availableSubTypesOfThisCardLevel = new List<CardSubType>[1000];
        // Uses the level passed to FillConnections, so the availability table always matches the
        // most recent call.
        CreateListsOfAvailableSubTypesByCardLevels(level);
    }

    //========================================================================
    public CardSubType GetCharacterSubTypeBasedOnID(int ID) {
        // Maps IDs 0 to 9 to the characters in enum order. For example, ID 3 returns
        // CHARACTER_ROGUE.
        switch (ID) {
            case 0:
                return CardSubType.CHARACTER_KNIGHT;
                break;
            case 1:
                return CardSubType.CHARACTER_MAGE;
                break;
            case 2:
                return CardSubType.CHARACTER_VIKING;
                break;
            case 3:
                return CardSubType.CHARACTER_ROGUE;
                break;
            case 4:
                return CardSubType.CHARACTER_VAMPIRE;
                break;
            case 5:
                return CardSubType.CHARACTER_CACTUS;
                break;
            case 6:
                return CardSubType.CHARACTER_THIEF;
                break;
            case 7:
                return CardSubType.CHARACTER_BLACKSMITH;
                break;
            case 8:
                return CardSubType.CHARACTER_ALCHEMIST;
                break;
            case 9:
                return CardSubType.CHARACTER_GRENADIER;
                break;
        }
        // Any other ID, such as -1 or 10, logs an error and falls back to CHARACTER_KNIGHT instead
        // of returning NULL.
        Debug.Log("ERROR: invalide character id");
        return CardSubType.CHARACTER_KNIGHT;
    }

    //========================================================================
    public void PopulateHealthAndBonusDependingOnTypeAndSubtype(CardData card) {
        // Reset first so that only the fire and ice branches below leave a material set. Card
        // types with no case (CHARACTER, CHEST, CONVERSION_CARD, NULL) get only this reset. Before
        // the call the card must already carry its cardType, cardSubType and cardLevel.
        card.material = MaterialType.NULL;
        switch (card.cardType) {
            case CardType.ENEMY:
                // Snakes get a third of the level, at least 1. Level 7 gives int(2.33) = 2, and
                // level 2 gives 0, raised to 1.
                if (listOfSnakes.Contains(card.cardSubType)) {
                    card.health = Math.Max((int)(card.cardLevel / 3f), 1);
                } else if (card.cardSubType == CardSubType.SPIDER) {
                    // The spider gets 1.4 times its level, but never as much as the character
                    // card's current health. Level 10 gives 14, and if the character has 8 health
                    // the spider gets 7. There is no lower floor, so a character at 1 health gives
                    // the spider 0.
                    card.health = Math.Min((int)(card.cardLevel * 1.4f), levelControl.logicData.characterCardData.health -1);
                } else if (card.cardSubType == CardSubType.THREE_EYED_MONSTER_3) {
                    // The four stages get fixed health of 66, 33, 11 and 1. These are the same
                    // values ChangeCardDataOnReborn assigns as each stage gives way to the next.
                    card.health = 66;
                } else if (card.cardSubType == CardSubType.THREE_EYED_MONSTER_2) {
                    card.health = 33;
                } else if (card.cardSubType == CardSubType.THREE_EYED_MONSTER_1) {
                    card.health = 11;
                } else if (card.cardSubType == CardSubType.THREE_EYED_MONSTER_0) {
                    card.health = 1;
                } else if (card.cardSubType == CardSubType.FIRE_STARTER) {
                    // Integer division with a floor of 1. Level 9 gives 4, and the FIRE_TRAP this
                    // card becomes on rebirth uses the same formula.
                    card.health = Mathf.Max(card.cardLevel / 2, 1);
                } else if (card.cardSubType == CardSubType.SKELETON_ARCHER) {
                    card.health = Math.Max((int)(card.cardLevel * 0.5f), 1);
                } else if (card.cardSubType == CardSubType.GHOST) {
                    card.health = Math.Max((int)(card.cardLevel * 0.8f), 1);
                } else if (card.cardSubType == CardSubType.GHOST_OLD) {
                    card.health = Math.Max((int)(card.cardLevel * 1.4f), 1);
                } else if (card.cardSubType == CardSubType.PHOENIX_EGG) {
                    // The int overload of Random.Range excludes its maximum, so Range(1, 2) always
                    // returns 1. The same holds for EYE_SMALL below.
                    card.health = UnityEngine.Random.Range(1, 2);
                } else if (card.cardSubType == CardSubType.ZOMBIE_BIG_AND_DECAYING) {
                    // The decaying zombie gets double health and starts poisoned. The poison timer
                    // is set to 999 so the effect lasts far beyond a normal run.
                    card.health = card.cardLevel * 2;
                    card.currentEffect = CardData.CardCurrentEffect.POISONED;
                    card.poisonTimer = 999;
                } else if (card.cardSubType == CardSubType.TREE3) {
                    card.health = (int)(card.cardLevel * 2.5f);
                } else if (card.cardSubType == CardSubType.ZOMBIE_EXPLODING) {
                    // Copies the character card's maximum health, so this enemy scales with the
                    // player rather than with its own card level.
                    card.health = levelControl.logicData.characterCardData.maxHealth;
                } else if (card.cardSubType == CardSubType.TREE4) {
                    card.health = (int)(card.cardLevel * 1.8f);
                } else if (card.cardSubType == CardSubType.TREE5) {
                    card.health = (int)(card.cardLevel * 1.5f);
                } else if (card.cardSubType == CardSubType.TREE6) {
                    card.health = (int)(card.cardLevel * 1.8f);
                } else if (card.cardSubType == CardSubType.WOODEN_TOTEM) {
                    // Plain integer division with no floor, so a level 1 totem gets 0 health.
                    card.health = card.cardLevel / 2;
                } else if (card.cardSubType == CardSubType.NECROMANCER) {
                    // Level 10 gives int(3.45) = 3. Below level 3 this gives 0, since no minimum
                    // is applied.
                    card.health = (int)(card.cardLevel / 2.9f);
                } else if (card.cardSubType == CardSubType.EYE_SMALL) {
                    card.health = UnityEngine.Random.Range(1, 2);
                } else if (card.cardSubType == CardSubType.FIRE_1) {
                    // FIRE_1, EVIL_MAGE and ICE_1 are the only enemies here that get a material.
                    // Every other enemy keeps the NULL set at the top.
                    card.material = MaterialType.FIRE;
                    card.health = card.cardLevel;
                } else if (card.cardSubType == CardSubType.EVIL_MAGE) {
                    card.health = card.cardLevel;
                    card.material = MaterialType.FIRE;
                } else if (card.cardSubType == CardSubType.EVIL_VAMPIRE) {
                    // Starts at a third of its level, at least 1, while maxHealth is the full
                    // level. Level 9 gives 3 out of 9.
                    card.health = Mathf.Max(card.cardLevel / 3, 1);
                    card.maxHealth = card.cardLevel;
                } else if (card.cardSubType == CardSubType.EVIL_CACTUS) {
                    // From here the evil characters set maxHealth first and copy it into health,
                    // so each starts at full.
                    card.maxHealth = Mathf.Max(card.cardLevel / 3, 1);
                    card.health = card.maxHealth;
                } else if (card.cardSubType == CardSubType.EVIL_THIEF) {
                    card.maxHealth = Mathf.Max(card.cardLevel / 5, 1);
                    card.health = card.maxHealth;
                } else if (card.cardSubType == CardSubType.EVIL_GRENADIER) {
                    card.maxHealth = Mathf.Max(card.cardLevel / 3, 1);
                    card.health = card.maxHealth;
                } else if (card.cardSubType == CardSubType.EVIL_KNIGHT) {
                    card.maxHealth = (int)(card.cardLevel*1.2f);
                    card.health = card.maxHealth;
                } else if (card.cardSubType == CardSubType.PHOENIX) {
                    card.health = card.cardLevel;
                } else if (card.cardSubType == CardSubType.KNIGHT_WITH_THE_SHIELD) {
                    card.health = (int)(card.cardLevel * 1.2f);
                } else if (card.cardSubType == CardSubType.OCTOSPHERE) {
                    card.health = 13;
                } else if (card.cardSubType == CardSubType.ICE_1) {
                    card.material = MaterialType.ICE;
                    card.health = card.cardLevel;
                } else if (card.cardSubType == CardSubType.BAT_WITH_BLUE_POTION) {
                    card.health = (int)(card.cardLevel * 1.4f);
                } else if (card.cardSubType == CardSubType.ZOMBIE_WITH_MASK) {
                    card.health = (int)(card.cardLevel * 1.3f);
                } else if (card.cardSubType == CardSubType.MAGE_HEALING_SELF) {
                    // The only branch that starts an animation. The mage begins at 1 health out of
                    // its level, already healing with a timer of 999. The flag marks that healing
                    // began on this step.
                    card.maxHealth = card.cardLevel;
                    card.health = 1;
                    card.currentEffect = CardData.CardCurrentEffect.HEALING;
                    card.startedHealingOverTimeOnThisStep = true;
                    card.healingTimer = 999;
                    graphics.ExecuteCardAnimationForThisCardData(card, new CardAnimationInstruction(CardGraphics.AnimationType.SWITCH_TO_HEALING_CONSTANT_EFFECT));
                } else {
                    // Every enemy without a rule of its own has health equal to its card level.
                    card.health = card.cardLevel;
                }
                break;

            case CardType.TRAP:
                // Both bottle sizes get a quarter of the level, at least 1. Level 9 gives 2.
                if (card.cardSubType == CardSubType.POISON_BOTTLE_BIG || card.cardSubType == CardSubType.POISON_BOTTLE_SMALL) {
                    card.health = Mathf.Max((int)(card.cardLevel / 4f), 1);
                } else if (BombsList.Contains(card.cardSubType)) {
                    // Bomb health is random and depends on difficulty, not card level. With
                    // difficulty up to 7 the upper bound stays at 5, so the result is always 4. At
                    // difficulty 9 the bound is int(6.0) = 6, giving 4 or 5.
                    card.health = UnityEngine.Random.Range(4, Mathf.Max(5, (int)(levelControl.logicData.currentDifficulty / 1.5f)));
                } else if (card.cardSubType == CardSubType.EVIL_POTION_TO_1_HP) {
                    // The three evil potions all get exactly 1 health.
                    card.health = 1;
                } else if (card.cardSubType == CardSubType.EVIL_POTION_TO_HALF_HP) {
                    card.health = 1;
                } else if (card.cardSubType == CardSubType.EVIL_POTION_MINUS_MAX) {
                    card.health = 1;
                } else if (card.cardSubType == CardSubType.ROTATING_SPIKES_1) {
                    // Only the first rotating spikes and first rotating cannon get double health.
                    // The other rotating stages fall through to their card level.
                    card.health = card.cardLevel * 2;
                } else if (card.cardSubType == CardSubType.ROTATING_CANNON_1) {
                    card.health = card.cardLevel * 2;
                } else {
                    card.health = card.cardLevel;
                }
                break;

            case CardType.HEALTH:
                // Health cards use bonus, not health. HEALTH_OVER_LIMIT is fixed at 6 whatever the
                // level.
                if (card.cardSubType == CardSubType.HEALTH_OVER_LIMIT) {
                    card.bonus = 6;
                } else if (card.cardSubType == CardSubType.GRADUAL_HEALTH_INCREASE_SMALL || card.cardSubType == CardSubType.GRADUAL_HEALTH_INCREASE_LARGE) {
                    // Both gradual potions give half the level, at least 1. Level 5 gives 2.
                    card.bonus = Mathf.Max((int)(card.cardLevel / 2f), 1);
                } else if (card.cardSubType == CardSubType.SWITCH_PLACES) {
                    // The upper bound is excluded, so SWITCH_PLACES gets a bonus from 1 to 4.
                    card.bonus = UnityEngine.Random.Range(1, 5);
                } else if (card.cardSubType == CardSubType.HEALTH_RECHARGABLE) {
                    card.bonus = 1;
                } else {
                    // HEALTH_SMALL and HEALTH_LARGE both get a bonus equal to the card level.
                    // Their sizes differ only through the level ranges they appear at.
                    card.bonus = card.cardLevel;
                }
                break;

            case CardType.WEAPON:
                // Only the material depends on the subtype. Subtypes not listed, such as the bows,
                // HAMMER, SHIELD and the poisoned or healing wands, keep the NULL set at the top.
                if (card.cardSubType == CardSubType.WAND_FIRE) {
                    card.material = MaterialType.FIRE;
                } else if (card.cardSubType == CardSubType.BOMB_WEAPON_DISABLED) {
                    card.material = MaterialType.NULL;
                } else if (card.cardSubType == CardSubType.WAND_FIRE_SPECIAL) {
                    card.material = MaterialType.FIRE;
                } else if (card.cardSubType == CardSubType.WAND_ICE) {
                    card.material = MaterialType.ICE;
                } else if (card.cardSubType == CardSubType.SWORD1) {
                    card.material = MaterialType.ICE;
                } else if (card.cardSubType == CardSubType.SWORD_VIKING) {
                    card.material = MaterialType.ICE;
                } else if (card.cardSubType == CardSubType.SWORD_HURRICANE) {
                    card.material = MaterialType.ICE;
                } else if (card.cardSubType == CardSubType.SWORD_CHARGING_0) {
                    card.material = MaterialType.ICE;
                } else if (card.cardSubType == CardSubType.SWORD_CHARGING_1) {
                    card.material = MaterialType.ICE;
                } else if (card.cardSubType == CardSubType.SWORD_CHARGING_2) {
                    card.material = MaterialType.ICE;
                } else if (card.cardSubType == CardSubType.SWORD_CHARGING_3) {
                    card.material = MaterialType.ICE;
                } else if (card.cardSubType == CardSubType.SWORD2) {
                    card.material = MaterialType.FIRE;
                } else if (card.cardSubType == CardSubType.SWORD_POISONED) {
                    card.material = MaterialType.ICE;
                } else if (card.cardSubType == CardSubType.SWORD_POISONED_2) {
                    card.material = MaterialType.ICE;
                } else if (card.cardSubType == CardSubType.SWORD_HEALING) {
                    card.material = MaterialType.ICE;
                } else if (card.cardSubType == CardSubType.SWORD_VAMPIRE) {
                    card.material = MaterialType.ICE;
                } else if (card.cardSubType == CardSubType.SWORD_OF_TELEPORTATION) {
                    card.material = MaterialType.ICE;
                } else if (card.cardSubType == CardSubType.SWORD_HOOK) {
                    card.material = MaterialType.ICE;
                } else if (card.cardSubType == CardSubType.SWORD_OF_SPIKES_PROTECTION) {
                    card.material = MaterialType.ICE;
                } else if (card.cardSubType == CardSubType.SWORD_OF_POISON_PROTECTION) {
                    card.material = MaterialType.ICE;
                } else if (card.cardSubType == CardSubType.SWORD_OF_FIRE_PROTECTION) {
                    card.material = MaterialType.ICE;
                } else if (card.cardSubType == CardSubType.MACE_1) {
                    card.material = MaterialType.ICE;
                } else if (card.cardSubType == CardSubType.THROWING_KNIFE) {
                    card.material = MaterialType.ICE;
                } else if (card.cardSubType == CardSubType.THROWING_KNIFE_POISONED) {
                    card.material = MaterialType.ICE;
                }
                // Runs for every weapon after the material chain, so a weapon's bonus always
                // equals its card level.
                card.bonus = card.cardLevel;
                break;

            case CardType.MAX_HEALTH_INCREASE:
                // A max-health card always adds exactly 1, whatever its level.
                card.bonus = 1;
                break;

            case CardType.COIN:
                card.bonus = card.cardLevel;
                break;

            case CardType.RARE_BONUS:
                // Gems get a random bonus from the level up to 1.6 times it, with the top
                // excluded. Level 10 gives 10 to 15. At level 1 both bounds are 1, so the result
                // is 1.
                if (card.cardSubType == CardSubType.RUBY||card.cardSubType == CardSubType.SAPPHIRE) {
                    card.bonus = UnityEngine.Random.Range(card.cardLevel, (int)(card.cardLevel*1.6f));
                } else if (card.cardSubType == CardSubType.EMPTY) {
                    // EMPTY gives nothing. The rotating cannons turn into this card with bonus 0
                    // when reborn.
                    card.bonus = 0;
                } else {
                    card.bonus = card.cardLevel;
                }
                break;

        }
    }

    //====================================================================
    public CardSubType FindAvailableRandomSubTypeOfChosenTypeClosestToThisCardLevel(CardType cardType, ref int cardLevel, int recursionCounter = 0) {
        
        // Picks a random subtype of cardType that is available at cardLevel. If none exists it
        // lowers cardLevel by one and tries again. cardLevel is passed by ref, so the caller
        // learns the level actually used. For example, if no weapon exists at 5 but one does at 4,
        // the result is a level 4 weapon and cardLevel becomes 4. The search stops and returns
        // NULL once the level reaches 0 or after 100 steps.
        if (cardLevel > 0&&recursionCounter < 100) {
            // Reads the table built for the current level, so cardLevel must be below 1000 to stay
            // inside the array.
            List<CardSubType> availableSubTypesOfThisLvl = availableSubTypesOfThisCardLevel[cardLevel];
            List<CardSubType> availableSubtypesOfTheChosenType = new List<CardSubType>();

            availableSubtypesOfTheChosenType.Clear();
            
            // Types with no case (CHARACTER, CHEST, CONVERSION_CARD, NULL) leave the list empty.
            // The search then walks down to level 0 and returns NULL.
            switch (cardType) {
                case CardType.ENEMY:
                    availableSubtypesOfTheChosenType = IntersectLists(availableSubTypesOfThisLvl, enemiesList);
                    break;

                case CardType.TRAP:
                    availableSubtypesOfTheChosenType = IntersectLists(availableSubTypesOfThisLvl, trapList);
                    break;

                case CardType.HEALTH:
                    availableSubtypesOfTheChosenType = IntersectLists(availableSubTypesOfThisLvl, healthList);
                    break;

                case CardType.WEAPON:
                    availableSubtypesOfTheChosenType = IntersectLists(availableSubTypesOfThisLvl, weaponList);
                    break;

                case CardType.MAX_HEALTH_INCREASE:
                    availableSubtypesOfTheChosenType = IntersectLists(availableSubTypesOfThisLvl, hpIncreaseList);
                    break;

                case CardType.COIN:
                    availableSubtypesOfTheChosenType = IntersectLists(availableSubTypesOfThisLvl, coinList);
                    break;

                case CardType.RARE_BONUS:
                    availableSubtypesOfTheChosenType = IntersectLists(availableSubTypesOfThisLvl, rareBonusList);
                    break;
                
            }

            if (availableSubtypesOfTheChosenType.Count > 0) {
                // Random.Range with int bounds excludes the maximum, so the index always falls
                // inside the list and each candidate has equal weight.
                return availableSubtypesOfTheChosenType[UnityEngine.Random.Range(0, availableSubtypesOfTheChosenType.Count)];
            } else {
                // Decrementing the shared ref value before recursing is what makes the caller's
                // cardLevel end at the level where a match was found.
                cardLevel -= 1;
                return FindAvailableRandomSubTypeOfChosenTypeClosestToThisCardLevel(cardType, ref cardLevel, recursionCounter+1);
            }
        }

        return CardSubType.NULL;
    }

    //====================================================================
    public void CreateListsOfAvailableSubTypesByCardLevels(int level) {
        // For each card level from 1 to 999 it keeps the level's subtypes whose range in
        // GetcardLevelRange includes that card level. Subtypes keep the order LevelsData gives
        // them, and a subtype listed twice there appears twice here, doubling its chance in random
        // picks.
        for (int cardLevel = 1; cardLevel < 1000; cardLevel++) {        //card levels
            // A fresh list per slot, so slots never share contents between card levels or between
            // rebuilds.
            availableSubTypesOfThisCardLevel[cardLevel] = new List<CardSubType>();
            foreach (CardSubType subType in levelsData.GetAnArrayOfAvailableCardSubtypesForThisLevel(level)) {
                // A subtype with no case in GetcardLevelRange gets the range (0, 0) and logs an
                // error on each of the 999 passes. It is never added, because card levels start at
                // 1.
                if (IsThisLevelInCardSubTypeLevelRange(subType, cardLevel)) {
                    availableSubTypesOfThisCardLevel[cardLevel].Add(subType);
                }
            }
        }
    }

    //=====================================================================
    public bool IsThisLevelInCardSubTypeLevelRange(CardSubType enemyType, int cardLevel) {
        // Both ends are inclusive and are cast from float to int. SKELETON's range of (1, 3)
        // accepts levels 1, 2 and 3 and rejects 4. Because card levels stop at 999, any upper
        // bound of 999 or more means no upper limit in practice.
        Vector2 cardLevelRange = GetcardLevelRange(enemyType);
        if (cardLevel >= (int)cardLevelRange.x && cardLevel <= (int)cardLevelRange.y) {
            return true;
        } else {
            return false;
        }
    }

    //======================================================================================
    public float GetProbabilityOfTurningThisCardIntoGoodChest(CardSubType cardSubType) {
        // Returns the chance that a card of this subtype is turned into a good chest, between 0
        // and 1. RUBY, SAPPHIRE and SHIELD always return 1, and any subtype not listed returns 0.
        switch (cardSubType) {
            case CardSubType.MAX_HEALTH_INCREASE:
                return 0.25f;
                break;

            case CardSubType.HEALTH_LARGE:
                return 0.2f;
                break;

            case CardSubType.HEALTH_SMALL:
                return 0.1f;
                break;

            case CardSubType.HEALTH_RECHARGABLE:
                return 0.1f;
                break;

            case CardSubType.HEALTH_OVER_LIMIT:
                return 0.1f;
                break;

            case CardSubType.GRADUAL_HEALTH_INCREASE_LARGE:
                return 0.5f;
                break;

            case CardSubType.GRADUAL_HEALTH_INCREASE_SMALL:
                return 0.2f;
                break;

            case CardSubType.SWORD1:
                return 0.1f;
                break;

            case CardSubType.SWORD2:
                return 0.1f;
                break;

            case CardSubType.WAND_FIRE:
                return 0.1f;
                break;

            case CardSubType.WAND_POISONED:
                return 0.3f;
                break;

            case CardSubType.WAND_ICE:
                return 0.1f;
                break;

            case CardSubType.COIN:
                return 0.5f;
                break;

            case CardSubType.RUBY:
                return 1f;
                break;

            case CardSubType.SAPPHIRE:
                return 1f;
                break;

            case CardSubType.SHIELD:
                return 1f;
                break;

            case CardSubType.SWORD_HURRICANE:
                return 0.5f;
                break;

            case CardSubType.SWORD_VIKING:
                return 0.1f;
                break;

            default:
                return 0f;
        }
    }

    //======================================================================================
    public float GetProbabilityOfTurningThisCardIntoBadChest(CardSubType cardSubType) {
        // The bad-chest counterpart. The two evil potions always return 1, SHUFFLE returns 0.7,
        // and any subtype not listed returns 0.
        switch (cardSubType) {
            case CardSubType.BOMB:
                return 0.4f;
                break;

            case CardSubType.BOMB_POISON:
                return 0.4f;
                break;


            case CardSubType.SKELETON:
                return 0.1f;
                break;

            case CardSubType.BAT:
                return 0.2f;
                break;

            case CardSubType.POISON_BOTTLE_BIG:
                return 0.6f;
                break;

            case CardSubType.POISON_BOTTLE_SMALL:
                return 0.2f;
                break;

            case CardSubType.BLINDNESS_POTION_BIG:
                return 0.4f;
                break;

            case CardSubType.BLINDNESS_POTION_SMALL:
                return 0.4f;
                break;

            case CardSubType.SHUFFLE:
                return 0.7f;
                break;
            
            case CardSubType.SMALL_ONE:
                return 0.3f;
                break;

            case CardSubType.EVIL_POTION_TO_1_HP:
                return 1f;
                break;

            case CardSubType.EVIL_POTION_MINUS_MAX:
                return 1f;
                break;

            default:
                return 0f;
        }
    }

    //==============================================================================
    public Vector2 GetcardLevelRange(CardSubType cardSubType) {
        // Returns the inclusive card-level range for a subtype, with x the lowest and y the
        // highest level. Very large y values mark a subtype that stays available at every higher
        // level. The availability table and IsThisLevelInCardSubTypeLevelRange both rely on it.
        switch (cardSubType) {
            case CardSubType.SKELETON:
                // Basic skeletons appear only at card levels 1 to 3, so random enemy picks above
                // level 3 never return SKELETON.
                return new Vector2(1, 3);
                break;

            case CardSubType.SKELETON_ELECTRIC:
                return new Vector2(1, 5);
                break;

            case CardSubType.SKELETON_HORNS_ELECTRIC:
                // Some open-ended bounds here are 99999, some 999999 and some 9999999. All of them
                // lie above the highest table slot of 999, so they behave the same.
                return new Vector2(10, 999999);
                break;

            case CardSubType.SKELETON_2:
                return new Vector2(13, 999999);
                break;
                
            case CardSubType.SKELETON_ZOMBIE:
                return new Vector2(1, 3);
                break;

            case CardSubType.SKELETON_WITH_HORNS:
                return new Vector2(10, 9999999);
                break;
            
            case CardSubType.SKELETON_ARCHER:
                return new Vector2(5, 15);
                break;

            case CardSubType.PHOENIX_EGG:
                // A narrow window: eggs appear only at card levels 5 and 6.
                return new Vector2(5, 6);
                break;

            case CardSubType.NINJA:
                return new Vector2(5, 15);
                break;

            case CardSubType.BAT:
                return new Vector2(2, 6);
                break;

            case CardSubType.BAT_WITH_HEALING:
                return new Vector2(3, 10);
                break;

            case CardSubType.BAT_WITH_BLUE_POTION:
                return new Vector2(5, 12);
                break;

            case CardSubType.BAT_WITH_BOMB:
                return new Vector2(3, 4);
                break;

            case CardSubType.BAT_WITH_BLINDNESS_POTION:
                return new Vector2(3, 4);
                break;

            case CardSubType.BAT_WITH_INVINCIBILITY_POTION:
                return new Vector2(7, 9);
                break;

            case CardSubType.BAT_ALBINO:
                return new Vector2(3, 4);
                break;

            case CardSubType.BAT_ELECTRIC:
                return new Vector2(2, 9);
                break;
                
            case CardSubType.BAT_WITH_POISON_BOMB:
                return new Vector2(3, 4);
                break;

            case CardSubType.PIG:
                return new Vector2(3, 7);
                break;

            case CardSubType.PIG_DARK:
                return new Vector2(3, 7);
                break;

            case CardSubType.JELLYFISH_2:
                return new Vector2(1, 7);
                break;

            case CardSubType.JELLYFISH_WATER:
                return new Vector2(1, 7);
                break;

            case CardSubType.SKELETON_OLD:
                return new Vector2(1, 15);
                break;

            case CardSubType.SKELETON_OLD_HORNS:
                return new Vector2(10, 99999);
                break;

            case CardSubType.NECROMANCER:
                return new Vector2(10, 99999);
                break;

            // All ten evil characters share the range of level 5 and up. When reborn they turn
            // into conversion cards.
            case CardSubType.EVIL_KNIGHT:
                return new Vector2(5, 999999);
                break;

            case CardSubType.EVIL_MAGE:
                return new Vector2(5, 999999);
                break;

            case CardSubType.EVIL_VIKING:
                return new Vector2(5, 999999);
                break;

            case CardSubType.EVIL_ROGUE:
                return new Vector2(5, 999999);
                break;

            case CardSubType.EVIL_VAMPIRE:
                return new Vector2(5, 999999);
                break;

            case CardSubType.EVIL_CACTUS:
                return new Vector2(5, 999999);
                break;

            case CardSubType.EVIL_THIEF:
                return new Vector2(5, 999999);
                break;

            case CardSubType.EVIL_BLACKSMITH:
                return new Vector2(5, 999999);
                break;

            case CardSubType.EVIL_GRENADIER:
                return new Vector2(5, 999999);
                break;

            case CardSubType.EVIL_ALCHEMIST:
                return new Vector2(5, 999999);
                break;

            case CardSubType.MUSHROOM:
                return new Vector2(3, 10);
                break;

            case CardSubType.MUSHROOM_WITHOUT_HAT:
                return new Vector2(2, 6);
                break;

            case CardSubType.BLUE_MONSTER:
                return new Vector2(14, 999999);
                break;

            case CardSubType.HEADCRAB:
                return new Vector2(2, 6);
                break;

            case CardSubType.MAGE_HEALING_OTHERS:
                return new Vector2(5, 7);
                break;

            case CardSubType.MAGE_HEALING_SELF:
                return new Vector2(5, 14);
                break;

            case CardSubType.MAGE_TELEPORT:
                return new Vector2(10, 17);
                break;

            case CardSubType.SNAKE:
                return new Vector2(5, 10);
                break;

            case CardSubType.SNAKE_2:
                return new Vector2(10, 15);
                break;

            case CardSubType.SNAKE_3:
                return new Vector2(15, 9999999);
                break;

            case CardSubType.SPIDER:
                return new Vector2(5, 15);
                break;

            case CardSubType.STORM_BIG:
                return new Vector2(3, 13);
                break;
                
            case CardSubType.ZOMBIE_WITH_HEADCRAB:
                return new Vector2(7, 999999);
                break;
            
            case CardSubType.ZOMBIE_WITHOUT_HEADCRAB:
                return new Vector2(3, 7);
                break;

            case CardSubType.ZOMBIE_WITH_MASK:
                return new Vector2(7, 999999);
                break;

            case CardSubType.ZOMBIE_WITHOUT_MASK:
                return new Vector2(4, 8);
                break;

            case CardSubType.ZOMBIE_BIG_AND_DECAYING:
                return new Vector2(14, 18);
                break;

            case CardSubType.KNIGHT_GREY:
                return new Vector2(7, 8);
                break;

            case CardSubType.FIRE_1:
                return new Vector2(3, 15);
                break;

            case CardSubType.ICE_1:
                return new Vector2(3, 15);
                break;
            
            case CardSubType.CRYING_MAN:
                return new Vector2(6, 10);
                break;

            case CardSubType.CACTUS:
                return new Vector2(1, 5);
                break;

            case CardSubType.MOUSE:
                return new Vector2(4, 7);
                break;

            case CardSubType.MOUSE_2:
                return new Vector2(14, 20);
                break;

            case CardSubType.FLY:
                return new Vector2(1, 5);
                break;

            case CardSubType.MOUTH:
                return new Vector2(10, 99999);
                break;

            case CardSubType.MOUTH_CORROSION:
                return new Vector2(7, 18);
                break;

            case CardSubType.NARROW_MOUTH:
                return new Vector2(1, 5);
                break;
            
            case CardSubType.KNIGHT_WITH_THE_SHIELD:
                return new Vector2(11, 99999);
                break;

            case CardSubType.OCTOSPHERE:
                return new Vector2(11, 15);
                break;

            case CardSubType.JELLYFISH:
                return new Vector2(5, 10);
                break;

            case CardSubType.PHOENIX:
                return new Vector2(4, 10);
                break;

            case CardSubType.TREE:
                return new Vector2(3, 15);
                break;

            case CardSubType.TREE2:
                return new Vector2(12, 19);
                break;

            case CardSubType.TREE3:
                return new Vector2(1, 6);
                break;

            case CardSubType.TREE4:
                return new Vector2(16, 999999);
                break;

            case CardSubType.TREE5:
                return new Vector2(12, 999999);
                break;

            case CardSubType.TREE6:
                return new Vector2(16, 999999);
                break;

            case CardSubType.WOODEN_TOTEM:
                return new Vector2(4, 15);
                break;

            case CardSubType.SMALL_ONE:
                return new Vector2(4, 12);
                break;

            case CardSubType.EYE_SMALL:
                return new Vector2(1, 10);
                break;

            case CardSubType.EYE_BIG:
                return new Vector2(10, 20);
                break;

            case CardSubType.MIMIC_CHEST:
                return new Vector2(7, 15);
                break;

            case CardSubType.SCAR_ZOMBIE:
                return new Vector2(4, 12);
                break;

            case CardSubType.CTHULHU:
                return new Vector2(5, 20);
                break;

            case CardSubType.GOBLIN:
                return new Vector2(1, 5);
                break;

            case CardSubType.FISH_EVIL:
                return new Vector2(14, 999999);
                break;
                
            case CardSubType.GHOST:
                return new Vector2(7, 9999999);
                break;

            case CardSubType.GHOST_OLD:
                // GHOST_OLD appears only at card levels 22 to 30, and when reborn it becomes a
                // CHEST_RARE.
                return new Vector2(22, 30);
                break;

            case CardSubType.MONSTER_01:
                return new Vector2(14, 999999);
                break;

            case CardSubType.MONSTER_02:
                return new Vector2(10, 999999);
                break;

            case CardSubType.MONSTER_03:
                return new Vector2(8, 999999);
                break;

            case CardSubType.MONSTER_04:
                return new Vector2(1, 10);
                break;

            case CardSubType.MONSTER_05:
                return new Vector2(5, 20);
                break;

            case CardSubType.MONSTER_06:
                return new Vector2(5, 999999);
                break;

            case CardSubType.MONSTER_07:
                return new Vector2(1, 10);
                break;

            case CardSubType.MONSTER_08:
                return new Vector2(1, 5);
                break;

            case CardSubType.MONSTER_09:
                return new Vector2(1, 10);
                break;

            case CardSubType.MONSTER_10:
                return new Vector2(15, 999999);
                break;

            case CardSubType.MONSTER_11:
                return new Vector2(5, 15);
                break;

            case CardSubType.MONSTER_12:
                return new Vector2(10, 20);
                break;

            case CardSubType.MONSTER_13:
                return new Vector2(10, 999999);
                break;

            case CardSubType.MONSTER_14:
                return new Vector2(15, 999999);
                break;

            case CardSubType.MONSTER_15:
                return new Vector2(16, 999999);
                break;

            case CardSubType.MONSTER_16:
                return new Vector2(1, 4);
                break;

            case CardSubType.MONSTER_17:
                return new Vector2(1, 6);
                break;
                            
            case CardSubType.MONSTER_18:
                return new Vector2(10, 25);
                break;                            
                
            case CardSubType.MONSTER_19:
                return new Vector2(15, 999999);
                break;                            
                
            case CardSubType.MONSTER_20:
                return new Vector2(6, 12);
                break;      
                
            case CardSubType.MONSTER_21:
                return new Vector2(4, 8);
                break;

            case CardSubType.MONSTER_22:
                return new Vector2(10, 25);
                break;                            
                
            case CardSubType.MONSTER_23:
                return new Vector2(15, 999999);
                break;                            
                
            case CardSubType.MONSTER_24:
                return new Vector2(6, 12);
                break;      
                
            case CardSubType.MONSTER_25:
                return new Vector2(4, 8);
                break;

            case CardSubType.MONSTER_26:
                return new Vector2(1, 6);
                break;

            case CardSubType.MONSTER_27:
                return new Vector2(4, 8);
                break;

            case CardSubType.FIRE_STARTER:
                return new Vector2(20, 999999);
                break;

            case CardSubType.MONSTER_FIRE_PROTECTION_SWORD:
                return new Vector2(2, 20);
                break;

            case CardSubType.MONSTER_POISON_PROTECTION_SWORD:
                return new Vector2(2, 20);
                break;

            case CardSubType.MONSTER_SPIKES_PROTECTION_SWORD:
                return new Vector2(2, 20);
                break;

            // The three-eyed stages have ranges of their own, but stages 2 to 0 are also reached
            // through ChangeCardDataOnReborn from stage 3, whatever the level.
            case CardSubType.THREE_EYED_MONSTER_3:
                return new Vector2(20, 9999999);
                break;

            case CardSubType.THREE_EYED_MONSTER_2:
                return new Vector2(20, 25);
                break;

            case CardSubType.THREE_EYED_MONSTER_1:
                return new Vector2(15, 20);
                break;

            case CardSubType.THREE_EYED_MONSTER_0:
                return new Vector2(5, 7);
                break;

            case CardSubType.KNIGHT_CREEP:
                return new Vector2(3, 15);
                break;

            case CardSubType.KNIGHT_WIERDO:
                return new Vector2(12, 19);
                break;

            case CardSubType.ZOMBIE_2:
                return new Vector2(1, 5);
                break;

            case CardSubType.ZOMBIE_EXPLODING:
                return new Vector2(15, 9999999);
                break;
                
            // Trap ranges start here. Unlike most enemies, several traps stay available from level
            // 1 upward, such as the rotating cannons and both evil potions that reduce health.
            case CardSubType.BOMB:
                return new Vector2(4, 12);
                break;

            case CardSubType.BOMB_POISON:
                return new Vector2(4, 8);
                break;

            case CardSubType.BOMB_GOOD:
                return new Vector2(6, 15);
                break;

            case CardSubType.DYNAMITE:
                return new Vector2(1, 22);
                break;

            case CardSubType.FOLDING_SPIKES:
                return new Vector2(3, 10);
                break;

            case CardSubType.FOLDING_SPIKES_POISONED:
                return new Vector2(3, 10);
                break;

            case CardSubType.FOLDING_SPIKES_POISONED_PURPLE:
                return new Vector2(1, 7);
                break;

            case CardSubType.FOLDING_SPIKES_ELECTRIC:
                return new Vector2(1, 20);
                break;

            case CardSubType.FIRE_TRAP:
                return new Vector2(1, 20);
                break;

            case CardSubType.ROTATING_SPIKES_1:
                return new Vector2(1, 12);
                break;

            case CardSubType.ROTATING_SPIKES_2_1:
                return new Vector2(1, 12);
                break;

            case CardSubType.ROTATING_SPIKES_2_2:
                return new Vector2(1, 12);
                break;

            case CardSubType.ROTATING_SPIKES_3:
                return new Vector2(1, 12);
                break;

            case CardSubType.ROTATING_CANNON_1:
                return new Vector2(1, 9999999);
                break;

            case CardSubType.ROTATING_CANNON_2_1:
                return new Vector2(1, 9999999);
                break;

            case CardSubType.ROTATING_CANNON_2_2:
                return new Vector2(1, 9999999);
                break;

            case CardSubType.ROTATING_CANNON_3:
                return new Vector2(1, 12);
                break;

            case CardSubType.POISON_BOTTLE_SMALL:
                return new Vector2(1, 6);
                break;

            case CardSubType.POISON_BOTTLE_BIG:
                return new Vector2(7, 15);
                break;

            case CardSubType.BLINDNESS_POTION_SMALL:
                return new Vector2(5, 6);
                break;

            case CardSubType.BLINDNESS_POTION_BIG:
                return new Vector2(7, 9);
                break;

            case CardSubType.EVIL_POTION_TO_1_HP:
                return new Vector2(1, 999999);
                break;

            case CardSubType.EVIL_POTION_TO_HALF_HP:
                return new Vector2(1, 999999);
                break;

            case CardSubType.EVIL_POTION_MINUS_MAX:
                return new Vector2(15, 999999);
                break;

            // Health ranges: the small potions stop at level 10, while HEALTH_LARGE and
            // GRADUAL_HEALTH_INCREASE_LARGE take over from levels 7 and 10.
            case CardSubType.HEALTH_SMALL:
                return new Vector2(1, 10);
                break;

            case CardSubType.HEALTH_RECHARGABLE:
                return new Vector2(1, 10);
                break;

            case CardSubType.HEALTH_OVER_LIMIT:
                return new Vector2(5, 10);
                break;

            case CardSubType.HEALTH_LARGE:
                return new Vector2(7, 9999999);
                break;

            case CardSubType.GRADUAL_HEALTH_INCREASE_SMALL:
                return new Vector2(1, 10);
                break;

            case CardSubType.GRADUAL_HEALTH_INCREASE_LARGE:
                return new Vector2(10, 9999999);
                break;

            // Weapon ranges: SWORD1 covers levels 1 to 8 and SWORD2 starts at 9, so a random sword
            // pick changes at level 9.
            case CardSubType.SWORD1:
                return new Vector2(1, 8);
                break;
                
            case CardSubType.SWORD_VIKING:
                return new Vector2(1, 10);
                break;
                
            case CardSubType.SWORD_HURRICANE:
                return new Vector2(1, 20);
                break;
                
            case CardSubType.SWORD_CHARGING_0:
                return new Vector2(1, 20);
                break;

            case CardSubType.SWORD2:
                return new Vector2(9, 9999999);
                break;

            case CardSubType.SWORD_POISONED:
                return new Vector2(1, 9999999);
                break;

            case CardSubType.SWORD_POISONED_2:
                return new Vector2(1, 9999999);
                break;

            case CardSubType.SWORD_HEALING:
                return new Vector2(1, 9999999);
                break;

            case CardSubType.SWORD_VAMPIRE:
                return new Vector2(1, 9999999);
                break;

            case CardSubType.SWORD_OF_TELEPORTATION:
                return new Vector2(1, 9999999);
                break;

            case CardSubType.SWORD_HOOK:
                return new Vector2(1, 9999999);
                break;

            case CardSubType.MACE_1:
                return new Vector2(1, 9999999);
                break;

            case CardSubType.HAMMER:
                return new Vector2(1, 9999999);
                break;

            case CardSubType.THROWING_KNIFE:
                return new Vector2(1, 9999999);
                break;

            case CardSubType.THROWING_KNIFE_POISONED:
                return new Vector2(1, 9999999);
                break;

            case CardSubType.BOW_1:
                return new Vector2(1, 9999999);
                break;

            case CardSubType.BOW_POISON:
                return new Vector2(1, 9999999);
                break;

            case CardSubType.BOW_ELECTRIC:
                return new Vector2(1, 9999999);
                break;

            case CardSubType.SHIELD:
                return new Vector2(1, 9999999);
                break;

            case CardSubType.WAND_FIRE:
                return new Vector2(1, 999999);
                break;

            case CardSubType.WAND_ICE:
                return new Vector2(1, 999999);
                break;

            case CardSubType.WAND_POISONED:
                return new Vector2(1, 999999);
                break;

            case CardSubType.SWORD_OF_FIRE_PROTECTION:
                return new Vector2(1, 999999);
                break;

            case CardSubType.SWORD_OF_POISON_PROTECTION:
                return new Vector2(1, 999999);
                break;

            case CardSubType.SWORD_OF_SPIKES_PROTECTION:
                return new Vector2(1, 999999);
                break;


            case CardSubType.COIN:
                // The coin is available at every card level the table can hold.
                return new Vector2(1, 100000000);
                break;

            case CardSubType.SHUFFLE:
                return new Vector2(1, 9999999);
                break;

            case CardSubType.HURRICANE:
                return new Vector2(1, 9999999);
                break;

            case CardSubType.FIRE_STORM_SPELL:
                return new Vector2(1, 9999999);
                break;

            case CardSubType.PORTAL:
                return new Vector2(1, 9999999);
                break;

            case CardSubType.POTION_OF_INVINCIBILITY:
                return new Vector2(1, 9999999);
                break;

            case CardSubType.CHEST_RARE:
                return new Vector2(1, 9999999);
                break;

            case CardSubType.SWITCH_PLACES:
                return new Vector2(5, 8);
                break;

            case CardSubType.ORE:
                return new Vector2(1, 9999999);
                break;

            case CardSubType.ORE_B:
                return new Vector2(1, 9999999);
                break;

            case CardSubType.MAX_HEALTH_INCREASE:
                return new Vector2(1, 9999999);
                break;

            case CardSubType.RUBY:
                return new Vector2(1, 9999999);
                break;

            case CardSubType.SAPPHIRE:
                return new Vector2(1, 9999999);
                break;

            case CardSubType.EMPTY:
                // EMPTY is available from level 1 to 200 as a random rare bonus pick.
                return new Vector2(1, 200);
                break;

            default:
                Debug.Log("ERROR: wrong input to method, subtype provided: " + cardSubType);
                // Any subtype without a case, for example every CHARACTER_ subtype, logs an error
                // and gets (0, 0). No card level from 1 upward falls inside that range.
                return new Vector2(0, 0);
                break;

        }
    }

    //======================================================================================
    public float GetCardMainSpriteSize(CardSubType subType) {
        // Returns a per-subtype size factor for the card's main sprite. Subtypes not listed get 1,
        // and the listed values range from 0.8 to 1.3.
        switch (subType) {
            case CardSubType.BLUE_MONSTER:
                return 0.8f;
                break;

            case CardSubType.OCTOSPHERE:
                return 0.8f;
                break;

            case CardSubType.SHUFFLE:
                return 1f;
                break;

            case CardSubType.MOUTH:
                return 1.2f;
                break;

            case CardSubType.MOUTH_CORROSION:
                return 1.2f;
                break;

            case CardSubType.PHOENIX:
                return 0.85f;
                break;

            case CardSubType.MAX_HEALTH_INCREASE:
                return 1.2f;
                break;

            case CardSubType.JELLYFISH:
                return 0.9f;
                break;

            case CardSubType.CHARACTER_KNIGHT:
                return 1.1f;
                break;

            case CardSubType.EVIL_KNIGHT:
                return 1.1f;
                break;

            case CardSubType.CONVERSION_CARD_KNIGHT:
                return 1.1f;
                break;

            case CardSubType.CHARACTER_CACTUS:
                return 1.1f;
                break;

            case CardSubType.CHARACTER_GRENADIER:
                return 1.1f;
                break;

            case CardSubType.EVIL_CACTUS:
                return 1.1f;
                break;

            case CardSubType.CONVERSION_CARD_CACTUS:
                return 1.1f;
                break;

            case CardSubType.CHARACTER_THIEF:
                return 1.1f;
                break;

            case CardSubType.EVIL_THIEF:
                return 1.1f;
                break;

            case CardSubType.CONVERSION_CARD_THIEF:
                return 1.1f;
                break;

            case CardSubType.CHARACTER_BLACKSMITH:
                return 1.1f;
                break;

            case CardSubType.EVIL_BLACKSMITH:
                return 1.1f;
                break;

            case CardSubType.EVIL_GRENADIER:
                return 1.1f;
                break;

            case CardSubType.CONVERSION_CARD_BLACKSMITH:
                return 1.1f;
                break;

            case CardSubType.CONVERSION_CARD_GRENADIER:
                return 1.1f;
                break;

            case CardSubType.CHARACTER_ALCHEMIST:
                return 1.1f;
                break;

            case CardSubType.EVIL_ALCHEMIST:
                return 1.1f;
                break;

            case CardSubType.CONVERSION_CARD_ALCHEMIST:
                return 1.1f;
                break;

            case CardSubType.EVIL_POTION_TO_1_HP:
                return 1.3f;
                break;

            case CardSubType.EVIL_POTION_MINUS_MAX:
                return 1.3f;
                break;

            case CardSubType.PORTAL:
                return 1.1f;
                break;

            case CardSubType.POTION_OF_INVINCIBILITY:
                return 1.1f;
                break;
            case CardSubType.NECROMANCER:
                return 1.1f;
                break;

            case CardSubType.KNIGHT_CREEP:
                return 1.1f;
                break;

            case CardSubType.KNIGHT_WIERDO:
                return 1.1f;
                break;

            case CardSubType.FISH_EVIL:
                return 0.95f;
                break;

            case CardSubType.HEALTH_RECHARGABLE:
                return 1.15f;
                break;

            case CardSubType.ZOMBIE_2:
                return 1.1f;
                break;

            case CardSubType.ZOMBIE_EXPLODING:
                return 1.1f;
                break;

            case CardSubType.MONSTER_09:
                return 1.1f;
                break;

            case CardSubType.MONSTER_08:
                return 0.9f;
                break;

            case CardSubType.SWORD_OF_TELEPORTATION:
                return 0.85f;
                break;

            case CardSubType.THREE_EYED_MONSTER_3:
                return 1.15f;
                break;

            case CardSubType.THREE_EYED_MONSTER_2:
                return 1.15f;
                break;

            case CardSubType.THREE_EYED_MONSTER_1:
                return 1.15f;
                break;

            case CardSubType.THREE_EYED_MONSTER_0:
                return 1.15f;
                break;

            default:
                return 1f;
                break;
        }
    }

    //===============================================================================
    public List<CardSubType> IntersectLists(List<CardSubType> list1, List<CardSubType> list2) {
        // Returns a new list holding the items of list1 that also occur in list2, in list1's order
        // and keeping list1's duplicates. For example, [BAT, SWORD1, BAT] intersected with
        // enemiesList gives [BAT, BAT]. Each call returns a fresh list, so callers may change it
        // without touching either input.
        List<CardSubType> intersectList = new List<CardSubType>();
        intersectList.Clear();

        foreach (CardSubType card in list1) {
            if (list2.Contains(card)) {
                intersectList.Add(card);
            }
        }

        return intersectList;
    }

    //=====================================================================================
    public void ChangeCardDataOnReborn(CardData cardData) {
        // Resets the card's age and clears the electric flag before the subtype switch. Only the
        // SKELETON_HORNS_ELECTRIC case sets the flag again.
        cardData.thisCardAgeInSteps = 0;
        cardData.thisCardIsElectric = false;
        // The turn-off animation only plays when an effect was active, so a card with no effect
        // triggers no graphics call.
        if (cardData.currentEffect != CardData.CardCurrentEffect.NULL) {
            cardData.currentEffect = CardData.CardCurrentEffect.NULL;
            graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.TURN_OFF_ALL_CONSTANT_EFFECTS));
        }
        // Each case writes only the fields it names, and no stats are recomputed. Fields not
        // touched, such as health when a card becomes a conversion card, keep their old values.
        // Subtypes without a case fall to the default and become a coin.
        switch (cardData.cardSubType) {
            case CardSubType.CHEST_GOOD:
                // Opening a chest needs the next type and subtype to have been stored on the card
                // beforehand. If they are still NULL, the card becomes NULL and NULL. Both are
                // cleared afterward so the same chest cannot be unpacked twice.
                cardData.cardType = cardData.nextCardTypeAfterOpeningChest;
                cardData.cardSubType = cardData.nextCardSubTypeAfterOpeningChest;
                cardData.nextCardTypeAfterOpeningChest = CardType.NULL;
                cardData.nextCardSubTypeAfterOpeningChest = CardSubType.NULL;
                break;

            case CardSubType.EVIL_ALCHEMIST:
                cardData.cardType = CardType.CONVERSION_CARD;
                cardData.cardSubType = CardSubType.CONVERSION_CARD_ALCHEMIST;
                break;

            case CardSubType.MONSTER_06:
                // Even odds: a potion that halves health, which keeps the old health value, or a
                // coin worth about the card level.
                if (UnityEngine.Random.value < 0.5f) {
                    cardData.cardType = CardType.TRAP;
                    cardData.cardSubType = CardSubType.EVIL_POTION_TO_HALF_HP;
                } else {
                    cardData.material = MaterialType.NULL;
                    cardData.cardType = CardType.COIN;
                    cardData.cardSubType = CardSubType.COIN;
                    cardData.mainWeaponAttackValue = 0;
                    cardData.health = 0;
                    // Level divided by 1.065, at least 1. Level 10 gives int(9.39) = 9, and level
                    // 1 gives 0, raised to 1. The same rule appears in the ORE, TREE4 and default
                    // cases.
                    cardData.bonus = Mathf.Max(1, (int)(cardData.cardLevel / 1.065f));
                }
                break;

            case CardSubType.MONSTER_10:
                cardData.cardType = CardType.WEAPON;
                cardData.cardSubType = CardSubType.SWORD_HOOK;
                // The upper bound is excluded, so the hook sword and the three protection swords
                // below get a bonus of 1 to 3.
                cardData.bonus = UnityEngine.Random.Range(1, 4);
                break;

            case CardSubType.MONSTER_FIRE_PROTECTION_SWORD:
                cardData.cardType = CardType.WEAPON;
                cardData.cardSubType = CardSubType.SWORD_OF_FIRE_PROTECTION;
                cardData.bonus = UnityEngine.Random.Range(1, 4);
                break;

            case CardSubType.MONSTER_POISON_PROTECTION_SWORD:
                cardData.cardType = CardType.WEAPON;
                cardData.cardSubType = CardSubType.SWORD_OF_POISON_PROTECTION;
                cardData.bonus = UnityEngine.Random.Range(1, 4);
                break;

            case CardSubType.MONSTER_SPIKES_PROTECTION_SWORD:
                cardData.cardType = CardType.WEAPON;
                cardData.cardSubType = CardSubType.SWORD_OF_SPIKES_PROTECTION;
                cardData.bonus = UnityEngine.Random.Range(1, 4);
                break;

            case CardSubType.THREE_EYED_MONSTER_3:
                // Each three-eyed stage steps down to the next with the same fixed health
                // PopulateHealthAndBonusDependingOnTypeAndSubtype uses: 66 to 33, then 11, then 1.
                // Only the subtype changes, so the card stays an ENEMY until stage 0.
                cardData.cardSubType = CardSubType.THREE_EYED_MONSTER_2;
                cardData.health = 33;
                break;

            case CardSubType.THREE_EYED_MONSTER_2:
                cardData.cardSubType = CardSubType.THREE_EYED_MONSTER_1;
                cardData.health = 11;
                break;

            case CardSubType.THREE_EYED_MONSTER_1:
                cardData.cardSubType = CardSubType.THREE_EYED_MONSTER_0;
                cardData.health = 1;
                break;

            case CardSubType.THREE_EYED_MONSTER_0:
                cardData.cardType = CardType.WEAPON;
                cardData.cardSubType = CardSubType.SWORD_HEALING;
                // The final stage becomes a healing sword with a fixed bonus of 15, whatever the
                // card level.
                cardData.bonus = 15;
                break;

            case CardSubType.FIRE_STARTER:
                cardData.cardType = CardType.TRAP;
                cardData.cardSubType = CardSubType.FIRE_TRAP;
                // The fire starter turns into a FIRE_TRAP with its spikes inactive and half its
                // level as health, at least 1. This is the same formula it had as an enemy.
                cardData.trapSpikesAreActive = false;
                cardData.health = Mathf.Max(cardData.cardLevel / 2, 1);
                break;

            case CardSubType.MONSTER_27:
                cardData.cardType = CardType.TRAP;
                cardData.cardSubType = CardSubType.POISON_BOTTLE_BIG;
                // Becomes a big poison bottle with at least 5 health, unlike the quarter of the
                // level a freshly created bottle gets.
                cardData.health = Mathf.Max(cardData.cardLevel, 5);
                break;

            case CardSubType.MAGE_TELEPORT:
                cardData.cardType = CardType.HEALTH;
                cardData.cardSubType = CardSubType.SWITCH_PLACES;
                // Random.Range(1, 2) with int bounds always returns 1, so this SWITCH_PLACES card
                // always has bonus 1.
                cardData.bonus = UnityEngine.Random.Range(1, 2);
                break;

            // Each evil character becomes the conversion card of the same character. Health and
            // bonus are left as they were.
            case CardSubType.EVIL_KNIGHT:
                cardData.cardType = CardType.CONVERSION_CARD;
                cardData.cardSubType = CardSubType.CONVERSION_CARD_KNIGHT;
                break;

            case CardSubType.EVIL_MAGE:
                cardData.cardType = CardType.CONVERSION_CARD;
                cardData.cardSubType = CardSubType.CONVERSION_CARD_MAGE;
                break;

            case CardSubType.EVIL_VIKING:
                cardData.cardType = CardType.CONVERSION_CARD;
                cardData.cardSubType = CardSubType.CONVERSION_CARD_VIKING;
                break;

            case CardSubType.EVIL_VAMPIRE:
                cardData.cardType = CardType.CONVERSION_CARD;
                cardData.cardSubType = CardSubType.CONVERSION_CARD_VAMPIRE;
                break;

            case CardSubType.EVIL_CACTUS:
                cardData.cardType = CardType.CONVERSION_CARD;
                cardData.cardSubType = CardSubType.CONVERSION_CARD_CACTUS;
                break;

            case CardSubType.EVIL_THIEF:
                cardData.cardType = CardType.CONVERSION_CARD;
                cardData.cardSubType = CardSubType.CONVERSION_CARD_THIEF;
                break;

            case CardSubType.EVIL_ROGUE:
                cardData.cardType = CardType.CONVERSION_CARD;
                cardData.cardSubType = CardSubType.CONVERSION_CARD_ROGUE;
                break;

            case CardSubType.EVIL_BLACKSMITH:
                cardData.cardType = CardType.CONVERSION_CARD;
                cardData.cardSubType = CardSubType.CONVERSION_CARD_BLACKSMITH;
                break;

            case CardSubType.EVIL_GRENADIER:
                cardData.cardType = CardType.CONVERSION_CARD;
                cardData.cardSubType = CardSubType.CONVERSION_CARD_GRENADIER;
                break;

            case CardSubType.CHEST_BAD:
                cardData.cardType = cardData.nextCardTypeAfterOpeningChest;
                cardData.cardSubType = cardData.nextCardSubTypeAfterOpeningChest;
                cardData.nextCardTypeAfterOpeningChest = CardType.NULL;
                cardData.nextCardSubTypeAfterOpeningChest = CardSubType.NULL;
                break;

            case CardSubType.BAT_WITH_HEALING:
                cardData.cardType = CardType.HEALTH;
                cardData.cardSubType = CardSubType.HEALTH_SMALL;
                // The healing bat leaves a small health potion worth its card level.
                cardData.bonus = cardData.cardLevel;
                break;

            case CardSubType.OCTOSPHERE:
                cardData.cardType = CardType.TRAP;
                cardData.cardSubType = CardSubType.POISON_BOTTLE_BIG;
                // The octosphere leaves a big poison bottle whose health is its level, at most 7.
                cardData.health = Mathf.Min(7, cardData.cardLevel);
                break;

            case CardSubType.BAT_WITH_BLUE_POTION:
                cardData.cardType = CardType.HEALTH;
                cardData.cardSubType = CardSubType.GRADUAL_HEALTH_INCREASE_SMALL;
                cardData.bonus = cardData.cardLevel;
                break;

            case CardSubType.BAT_WITH_BOMB:
                cardData.cardType = CardType.TRAP;
                cardData.cardSubType = CardSubType.BOMB;
                cardData.health = cardData.cardLevel;
                break;

            case CardSubType.MONSTER_09:
                // MONSTER_09 becomes MONSTER_08 with a third of its level as health, at least 1.
                // Level 10 gives 3, and the type stays ENEMY.
                cardData.cardSubType = CardSubType.MONSTER_08;
                cardData.health = Mathf.Max(1, (int)(cardData.cardLevel / 3f));
                break;

            case CardSubType.BAT_WITH_BLINDNESS_POTION:
                cardData.cardType = CardType.TRAP;
                cardData.cardSubType = CardSubType.BLINDNESS_POTION_SMALL;
                cardData.health = cardData.cardLevel;
                break;

            case CardSubType.BAT_WITH_INVINCIBILITY_POTION:
                cardData.cardType = CardType.RARE_BONUS;
                cardData.cardSubType = CardSubType.POTION_OF_INVINCIBILITY;
                // Becomes an invincibility potion. Health is set but bonus is not, so bonus keeps
                // whatever value the bat had.
                cardData.health = cardData.cardLevel;
                break;

            case CardSubType.BAT_WITH_POISON_BOMB:
                cardData.cardType = CardType.TRAP;
                cardData.cardSubType = CardSubType.BOMB_POISON;
                cardData.health = cardData.cardLevel;
                break;

            case CardSubType.MUSHROOM:
                // The new level is drawn below the old one, and the top of the range is excluded.
                // A level 6 mushroom becomes a hatless mushroom of level 1 to 4 with health equal
                // to that level.
                cardData.cardLevel = UnityEngine.Random.Range(1, cardData.cardLevel - 1);
                cardData.cardType = CardType.ENEMY;
                cardData.cardSubType = CardSubType.MUSHROOM_WITHOUT_HAT;
                cardData.health = cardData.cardLevel;
                break;

            case CardSubType.KNIGHT_WITH_THE_SHIELD:
                cardData.cardType = CardType.WEAPON;
                cardData.cardSubType = CardSubType.SHIELD;
                cardData.bonus = 1;
                break;

            case CardSubType.PHOENIX:
                // The phoenix keeps its subtype and returns with 1 health after the effect
                // animation. Each later rebirth lands in this case again.
                graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.PHOENIX_EFFECT, 0.3f));
                cardData.health = 1;
                break;

            case CardSubType.ZOMBIE_WITH_HEADCRAB:
                // The headcrab zombie drops to a level between 1 and half its level, with the top
                // excluded. Level 10 gives 1 to 4. Its successor then becomes a SKELETON_ZOMBIE by
                // the same halving in the next case.
                cardData.cardLevel = UnityEngine.Random.Range(1, (int)(cardData.cardLevel / 2f));
                cardData.cardType = CardType.ENEMY;
                cardData.cardSubType = CardSubType.ZOMBIE_WITHOUT_HEADCRAB;
                cardData.health = cardData.cardLevel;
                break;

            case CardSubType.ZOMBIE_WITHOUT_HEADCRAB:
                cardData.cardLevel = UnityEngine.Random.Range(1, (int)(cardData.cardLevel / 2f));
                cardData.cardType = CardType.ENEMY;
                cardData.cardSubType = CardSubType.SKELETON_ZOMBIE;
                cardData.health = cardData.cardLevel;
                break;

            case CardSubType.SKELETON_WITH_HORNS:
                // The horned skeleton becomes a plain SKELETON of a random lower level, from 1 to
                // its level minus 1.
                cardData.cardLevel = UnityEngine.Random.Range(1, cardData.cardLevel);
                cardData.cardType = CardType.ENEMY;
                cardData.cardSubType = CardSubType.SKELETON;
                cardData.health = cardData.cardLevel;
                break;

            case CardSubType.MONSTER_15:
                cardData.cardType = CardType.RARE_BONUS;
                cardData.cardSubType = CardSubType.SAPPHIRE;
                cardData.bonus = cardData.cardLevel;
                break;

            case CardSubType.SKELETON_HORNS_ELECTRIC:
                // Becomes an electric skeleton of level 1 to 5. It sets the electric flag again
                // after the reset at the top cleared it.
                cardData.cardLevel = UnityEngine.Random.Range(1, 6);
                cardData.cardType = CardType.ENEMY;
                cardData.cardSubType = CardSubType.SKELETON_ELECTRIC;
                cardData.health = cardData.cardLevel;
                cardData.thisCardIsElectric = true;
                break;

            case CardSubType.SKELETON_OLD_HORNS:
                // The old skeleton's new level comes from a fixed range, not its own level: 1 to 9
                // here, 4 to 11 for SKELETON_OLD_HORNS_2, and 1 to 4 for the necromancer.
                cardData.cardLevel = UnityEngine.Random.Range(1, 10);
                cardData.cardType = CardType.ENEMY;
                cardData.cardSubType = CardSubType.SKELETON_OLD;
                cardData.health = cardData.cardLevel;
                break;

            case CardSubType.SKELETON_OLD_HORNS_2:
                cardData.cardLevel = UnityEngine.Random.Range(4, 12);
                cardData.cardType = CardType.ENEMY;
                cardData.cardSubType = CardSubType.SKELETON_OLD_2;
                cardData.health = cardData.cardLevel;
                break;

            case CardSubType.NECROMANCER:
                cardData.cardLevel = UnityEngine.Random.Range(1, 5);
                cardData.cardType = CardType.ENEMY;
                cardData.cardSubType = CardSubType.SKELETON_OLD;
                cardData.health = cardData.cardLevel;
                break;

            case CardSubType.WOODEN_TOTEM:
                cardData.cardType = CardType.WEAPON;
                // The totem leaves a fire wand worth its card level and sets FIRE explicitly,
                // since nothing here recomputes the material.
                cardData.cardSubType = CardSubType.WAND_FIRE_SPECIAL;
                cardData.bonus = cardData.cardLevel;
                cardData.material = MaterialType.FIRE;
                break;

            case CardSubType.PHOENIX_EGG:
                // The egg hatches into a PHOENIX of a random lower level with 2.5 times that level
                // as health. A level 6 egg that rolls 4 gives a phoenix with 10 health.
                cardData.cardLevel = UnityEngine.Random.Range(1, cardData.cardLevel);
                cardData.cardType = CardType.ENEMY;
                cardData.cardSubType = CardSubType.PHOENIX;
                cardData.health = (int)(cardData.cardLevel * 2.5f);
                break;

            case CardSubType.MIMIC_CHEST_OPENED:
                cardData.cardType = CardType.WEAPON;
                cardData.cardSubType = CardSubType.SWORD_CHARGING_0;
                // The opened mimic leaves a first-stage charging sword with a bonus of 5 plus its
                // level. Level 8 gives 13.
                cardData.bonus = 5 + (int)(cardData.cardLevel * 1f);
                break;

            case CardSubType.ZOMBIE_WITH_MASK:
                // The masked zombie becomes unmasked at a lower level, from 1 to its level minus
                // 2. Its health is that new level divided by 2.5, at least 1.
                cardData.cardLevel = UnityEngine.Random.Range(1, cardData.cardLevel - 1);
                cardData.cardType = CardType.ENEMY;
                cardData.cardSubType = CardSubType.ZOMBIE_WITHOUT_MASK;
                cardData.health = Mathf.Max((int)(cardData.cardLevel / 2.5f), 1);
                break;

            case CardSubType.COIN:
                cardData.material = MaterialType.NULL;
                // A coin stays a coin, but its bonus is redrawn lower. A bonus of 10 gives
                // Range(1, 9), so 1 to 8. A bonus of 2 or less gives Range(1, 1), so 1.
                cardData.bonus = UnityEngine.Random.Range(1, Mathf.Max(1, cardData.bonus - 1));
                break;

            case CardSubType.RUBY:
                cardData.material = MaterialType.NULL;
                // Gems turn into a coin worth a third of their bonus, at least 1. A bonus of 14
                // gives 4.
                cardData.bonus = Mathf.Max(1, (int)(cardData.bonus / 3f));
                cardData.cardType = CardType.COIN;
                cardData.cardSubType = CardSubType.COIN;
                break;

            case CardSubType.SAPPHIRE:
                cardData.material = MaterialType.NULL;
                cardData.bonus = Mathf.Max(1, (int)(cardData.bonus / 3f));
                cardData.cardType = CardType.COIN;
                cardData.cardSubType = CardSubType.COIN;
                break;

            case CardSubType.SNAKE:
                cardData.cardType = CardType.COIN;
                cardData.cardSubType = CardSubType.COIN;
                // Every snake turns into a coin worth half its level, at least 1. Level 9 gives 4.
                cardData.bonus = Mathf.Max(1, (int)(cardData.cardLevel / 2f));
                break;

            case CardSubType.SNAKE_2:
                cardData.cardType = CardType.COIN;
                cardData.cardSubType = CardSubType.COIN;
                cardData.bonus = Mathf.Max(1, (int)(cardData.cardLevel / 2f));
                break;

            case CardSubType.GHOST_OLD:
                cardData.cardType = CardType.RARE_BONUS;
                // Only the subtype and type change. The chest keeps the ghost's bonus and health.
                cardData.cardSubType = CardSubType.CHEST_RARE;
                break;

            case CardSubType.SNAKE_3:
                cardData.cardType = CardType.COIN;
                cardData.cardSubType = CardSubType.COIN;
                cardData.bonus = Mathf.Max(1, (int)(cardData.cardLevel / 2f));
                break;

            case CardSubType.ROTATING_CANNON_1:
                // Each rotating cannon leaves an EMPTY rare bonus worth 0.
                cardData.cardType = CardType.RARE_BONUS;
                cardData.cardSubType = CardSubType.EMPTY;
                cardData.bonus = 0;
                break;

            case CardSubType.ROTATING_CANNON_2_1:
                cardData.cardType = CardType.RARE_BONUS;
                cardData.cardSubType = CardSubType.EMPTY;
                cardData.bonus = 0;
                break;

            case CardSubType.ROTATING_CANNON_2_2:
                cardData.cardType = CardType.RARE_BONUS;
                cardData.cardSubType = CardSubType.EMPTY;
                cardData.bonus = 0;
                break;

            case CardSubType.ROTATING_CANNON_3:
                cardData.cardType = CardType.RARE_BONUS;
                cardData.cardSubType = CardSubType.EMPTY;
                cardData.bonus = 0;
                break;

            case CardSubType.TREE4:
                // Even odds: a fire storm spell with a fixed bonus of 10, or a coin worth the
                // level divided by 1.065.
                if (UnityEngine.Random.value < 0.5f) {
                    cardData.cardType = CardType.RARE_BONUS;
                    cardData.cardSubType = CardSubType.FIRE_STORM_SPELL;
                    cardData.bonus = 10;
                } else {
                    cardData.cardType = CardType.COIN;
                    cardData.cardSubType = CardSubType.COIN;
                    cardData.bonus = Mathf.Max(1,(int)(cardData.cardLevel / 1.065f));
                }
                break;

            case CardSubType.GOBLIN:
                // A goblin that succeeded three or more times leaves a RUBY, otherwise a coin.
                // Either way the bonus is its level plus the gold it carries. Level 5 with 12 gold
                // gives 17.
                if (cardData.goblinNumberOfSuccessfulRoberies >= 3) {
                    cardData.cardType = CardType.RARE_BONUS;
                    cardData.cardSubType = CardSubType.RUBY;
                } else {
                    cardData.cardType = CardType.COIN;
                    cardData.cardSubType = CardSubType.COIN;
                }
                cardData.mainWeaponAttackValue = 0;
                cardData.health = 0;
                cardData.bonus = Mathf.Max(1, cardData.cardLevel)+cardData.goblinsGold;
                break;

            // These rare bonuses pass through unchanged apart from the age, electric flag and
            // effect resets at the top.
            case CardSubType.EMPTY:
                break;

            case CardSubType.SHUFFLE:
                break;

            case CardSubType.HURRICANE:
                break;

            case CardSubType.FIRE_STORM_SPELL:
                break;

            case CardSubType.PORTAL:
                break;

            case CardSubType.ORE:
                // Ore comes back several times. While oreStage is above 1, each rebirth drops the
                // level by one, with a minimum of 1, and sets the bonus to it. At stage 3 and
                // level 6 that gives levels 5 and then 4, and the next rebirth turns it into a
                // coin worth int(4 / 1.065) = 3.
                if (cardData.oreStage > 1) {
                    cardData.cardLevel = Mathf.Max(1, cardData.cardLevel - 1);
                    cardData.bonus = cardData.cardLevel;
                    cardData.oreStage--;
                } else {
                    cardData.material = MaterialType.NULL;
                    cardData.cardType = CardType.COIN;
                    cardData.cardSubType = CardSubType.COIN;
                    cardData.mainWeaponAttackValue = 0;
                    cardData.health = 0;
                    cardData.bonus = Mathf.Max(1, (int)(cardData.cardLevel / 1.065f));
                }
                break;

            case CardSubType.ORE_B:
                // ORE_B follows exactly the same stage countdown as ORE.
                if (cardData.oreStage > 1) {
                    cardData.cardLevel = Mathf.Max(1, cardData.cardLevel - 1);
                    cardData.bonus = cardData.cardLevel;
                    cardData.oreStage--;
                } else {
                    cardData.material = MaterialType.NULL;
                    cardData.cardType = CardType.COIN;
                    cardData.cardSubType = CardSubType.COIN;
                    cardData.mainWeaponAttackValue = 0;
                    cardData.health = 0;
                    cardData.bonus = Mathf.Max(1, (int)(cardData.cardLevel / 1.065f));
                }
                break;
                
            default:
                // Every subtype without its own case becomes a coin. This covers plain enemies,
                // weapons, health cards, max-health cards, most traps and the conversion cards.
                // Attack and health are zeroed and the bonus is the level divided by 1.065: level
                // 20 gives int(18.78) = 18.
                cardData.material = MaterialType.NULL;
                cardData.cardType = CardType.COIN;
                cardData.cardSubType = CardSubType.COIN;
                cardData.mainWeaponAttackValue = 0;
                cardData.health = 0;
                cardData.bonus = Mathf.Max(1, (int)(cardData.cardLevel / 1.065f));
                break;
        }

    } //FUNCTION END


}
