/*
 * Checks the rare-bonus cards and the electric hammer by putting a known card next to the hero,
 * moving onto it with a key, and inspecting the board, gold, power timers and spawned objects. The
 * constructor starts dungeon 1 and calms the board for every test. So the hero begins at row 1,
 * column 1 with only small health potions around. The left key reaches column 0, the up key
 * reaches row 2, and the down key reaches row 0.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RareTests : SceneTest
{
    public RareTests()
    {
        Play(1);
        Calm();
    }

    [Fact]
    public void ARareChestOffersThreeItemsAndTheChosenOneIsPutOnTheBoard()
    {
        // Moving onto the chest opens the choice panel and holds the game in SHOWING_CHOICE_CHEST
        // instead of ending the turn.
        CardData chest = Put(1, 0, CARDS.CardType.RARE_BONUS, CARDS.CardSubType.CHEST_RARE);

        Key(KeyCode.LeftArrow);

        Assert.True(scene.menu.ChestItemSelectionPanel.activeSelf);
        Assert.Equal(LevelControl.GameState.SHOWING_CHOICE_CHEST, scene.level.gameState);
        // Each offered item must have a real name, neither empty nor a question mark.
        string[] names = scene.menu.ItemNameText.Select(t => t.GetComponent<TextMesh>().text).ToArray();
        Assert.All(names, name => Assert.False(string.IsNullOrEmpty(name) || name == "?", name));
        // The middle choice's sprite and value are read before choosing it, to compare with the
        // card it becomes.
        string sprite = scene.menu.ItemSprite[1].GetComponent<SpriteRenderer>().sprite.name;
        string value = scene.menu.ItemHealthText[1].GetComponent<TextMesh>().text;

        // Choosing item 1 turns the chest card into that item: its sprite name follows the sub
        // type and its shown value is the larger of health and bonus.
        scene.Command(new[] { "chest", "1" });
        scene.Run(1f);

        Assert.False(scene.menu.ChestItemSelectionPanel.activeSelf);
        Assert.Equal(LevelControl.GameState.WAITING, scene.level.gameState);
        Assert.Equal(sprite, "Textures/Cards/" + chest.cardSubType);
        Assert.Equal(value, Mathf.Max(chest.health, chest.bonus).ToString());

        // Down moves the hero to row 0, column 1, showing play goes on normally after the choice.
        Key(KeyCode.DownArrow);

        Assert.Same(Hero, Board.cardsDataArray[0, 1]);
    }

    [Theory]
    [InlineData(CARDS.CardSubType.RUBY, 3)]
    [InlineData(CARDS.CardSubType.SAPPHIRE, 2)]
    public void RubiesAndSapphiresGiveGoldAndCutThePowerTimers(CARDS.CardSubType gem, int cut)
    {
        // The gem's bonus becomes this round's gold, and the first power timer drops by cut; for
        // example, a timer of 5 becomes 2 after a ruby.
        int bonus = Put(2, 1, CARDS.CardType.RARE_BONUS, gem).bonus;
        int timer = scene.powers.powerTimer[0];

        Key(KeyCode.UpArrow);

        Assert.Equal(bonus, Board.goldEarnedOnThisRound);
        Assert.Equal(timer - cut, scene.powers.powerTimer[0]);
    }

    [Fact]
    public void OreIsMinedInStages()
    {
        // oreStage counts the stages left; one move onto the ore earns gold, removes one stage and
        // leaves the hero at row 1, column 1.
        CardData ore = Put(1, 0, CARDS.CardType.RARE_BONUS, CARDS.CardSubType.ORE);
        int stages = ore.oreStage;

        Key(KeyCode.LeftArrow);

        Assert.True(Board.goldEarnedOnThisRound > 0);
        Assert.Equal(stages - 1, ore.oreStage);
        Assert.Same(Hero, Board.cardsDataArray[1, 1]);
    }

    [Fact]
    public void ShuffleShufflesTheBoard()
    {
        // Row 0 is filled with skeletons so the shuffle can be seen: afterwards at least one
        // skeleton has left row 0, and a coin is on the board.
        for (int column = 0; column < 3; column++)
            Put(0, column, CARDS.CardType.ENEMY, CARDS.CardSubType.SKELETON);
        Put(1, 0, CARDS.CardType.RARE_BONUS, CARDS.CardSubType.SHUFFLE);

        Key(KeyCode.LeftArrow);

        Assert.Contains(Board.cardsDataArray.Cast<CardData>(), card => card.cardSubType == CARDS.CardSubType.COIN);
        Assert.False(Enumerable.Range(0, 3).All(column => Board.cardsDataArray[0, column].cardSubType == CARDS.CardSubType.SKELETON));
    }

    [Fact]
    public void FireStormBurnsARow()
    {
        // Rows 0 and 2 get skeletons with 20 health; the row steps by 2 to skip the hero's row.
        for (int row = 0; row < 3; row += 2)
            for (int column = 0; column < 3; column++)
                Put(row, column, CARDS.CardType.ENEMY, CARDS.CardSubType.SKELETON).health = 20;
        Put(1, 0, CARDS.CardType.RARE_BONUS, CARDS.CardSubType.FIRE_STORM_SPELL);

        Key(KeyCode.LeftArrow);

        bool RowBurnt(int row) => Enumerable.Range(0, 3).All(column => Board.cardsDataArray[row, column].health < 20);
        // Exactly one of the two rows must be burnt; the exclusive or fails if both or neither
        // were hit.
        Assert.True(RowBurnt(0) ^ RowBurnt(2));
    }

    [Fact]
    public void ThePotionOfInvincibilitySwapsTheHeroWithWhatHeMeets()
    {
        // The potion is taken first, moving the hero to row 1, column 0, from where up reaches the
        // skeleton at row 2, column 0.
        Put(1, 0, CARDS.CardType.RARE_BONUS, CARDS.CardSubType.POTION_OF_INVINCIBILITY);
        Key(KeyCode.LeftArrow);
        CardData skeleton = Put(2, 0, CARDS.CardType.ENEMY, CARDS.CardSubType.SKELETON);
        skeleton.health = 20;

        Key(KeyCode.UpArrow);

        // The hero trades places with the skeleton instead of fighting it, and keeps full health.
        Assert.Same(Hero, Board.cardsDataArray[2, 0]);
        Assert.Equal(CARDS.CardSubType.SKELETON, Board.cardsDataArray[1, 0].cardSubType);
        Assert.Equal(Hero.maxHealth, Hero.health);
    }

    [Fact]
    public void ThePortalTakesTheHeroToANewRoom()
    {
        Put(1, 0, CARDS.CardType.RARE_BONUS, CARDS.CardSubType.PORTAL);
        // These are the IDs before the portal; afterwards every card but the hero must have an ID
        // not in this list.
        int[] ids = Board.cardsDataArray.Cast<CardData>().Select(card => card.ID).ToArray();

        Key(KeyCode.LeftArrow);

        Assert.All(Board.cardsDataArray.Cast<CardData>().Where(card => card != Hero), card => Assert.DoesNotContain(card.ID, ids));
        Assert.NotNull(GameObject.Find("PortalRoomMessage(Clone)"));
    }

    [Fact]
    public void AnElectricHammerStrikesTheNeighboursWithLightning()
    {
        // The first skeleton is hit by the move, and the second, beside it at row 0, column 0, is
        // struck by the lightning.
        Hero.weaponSubTypeInPosession = CARDS.CardSubType.HAMMER_ELECTRIC;
        Hero.mainWeaponAttackValue = 6;
        CardData first = Put(1, 0, CARDS.CardType.ENEMY, CARDS.CardSubType.SKELETON);
        CardData second = Put(0, 0, CARDS.CardType.ENEMY, CARDS.CardSubType.SKELETON);
        first.health = second.health = 20;

        // Only half a second is run, so the lightning line is still in the scene to be found.
        scene.PressKey(KeyCode.LeftArrow);
        scene.Run(0.5f);

        Assert.True(second.health < 20);
        LineRenderer lightning = GameObject.Find("LightningPrefab(Clone)").GetComponent<LineRenderer>();
        Assert.True(lightning.positionCount >= 2);
        Assert.Equal(lightning.positionCount, lightning.positions.Length);
    }

    [Fact]
    public void OnFourByFourCardsTheLightningReachesTheLastRowAndLeavesNoCardMarkedAfterTheTurn()
    {
        // Dungeon 6 is index 5 and has four rows, so a chain from row 1 to row 3 in column 0 can
        // be built.
        scene.menu.gameAndCharacterData.thisDungeonUnlocked[5] = true;
        Play(6);
        Calm();
        Hero.weaponSubTypeInPosession = CARDS.CardSubType.HAMMER_ELECTRIC;
        Hero.mainWeaponAttackValue = 6;
        CardData[] chain = { Put(1, 0, CARDS.CardType.ENEMY, CARDS.CardSubType.SKELETON),
            Put(2, 0, CARDS.CardType.ENEMY, CARDS.CardSubType.SKELETON), Put(3, 0, CARDS.CardType.ENEMY, CARDS.CardSubType.SKELETON) };
        foreach (CardData skeleton in chain)
            skeleton.health = 20;

        Key(KeyCode.LeftArrow);

        Assert.All(chain, skeleton => Assert.True(skeleton.health < 20));
        // The per-turn lightning mark must be cleared on every card once the turn ends.
        Assert.DoesNotContain(Board.cardsDataArray.Cast<CardData>(), card => card.cardWasHitByLightninginThisTurn);
    }
}
