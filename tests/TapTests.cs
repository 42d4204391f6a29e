/*
 * Checks touch input through scene.Press, which holds a card for a given time. A tap on a
 * neighbour acts like the matching key. A tap on a far card either fires the bow or is refused
 * with the wrong-move sound. A tap during a move is queued, and a long press opens the card info
 * panel.
 */
using UnityEngine;
using Xunit;

public class TapTests : SceneTest
{
    /// <summary>
    /// A press of 0.1 seconds counts as a tap; the long-press test holds for 1 second.
    /// </summary>
    void Tap(int row, int column)
    {
        scene.Press(row, column, 0.1f);
    }

    [Fact]
    public void ATapOnANeighbourActsAsTheKeyTowardIt()
    {
        Play(1);
        Calm();
        int bonus = Put(2, 1, CARDS.CardType.COIN, CARDS.CardSubType.COIN).bonus;

        Tap(2, 1);
        scene.Run(3f);

        Assert.Same(Hero, Board.cardsDataArray[2, 1]);
        Assert.Equal(bonus, Board.goldEarnedOnThisRound);
    }

    [Fact]
    public void TheThiefsBowShootsAFarEnemy()
    {
        // Hero 6 is unlocked and selected before Play, so the level starts with that hero's bow.
        scene.menu.gameAndCharacterData.thisCharacterUnlocked[6] = true;
        scene.menu.gameAndCharacterData.characterSelected = 6;
        Play(1);
        Calm();
        CardData skeleton = Put(0, 2, CARDS.CardType.ENEMY, CARDS.CardSubType.SKELETON);
        skeleton.health = 10;
        int arrows = Hero.mainWeaponAttackValue;

        Tap(0, 2);
        scene.Run(3f);

        Assert.Equal(CARDS.CardSubType.BOW_1, Hero.weaponSubTypeInPosession);
        // The arrows take off the hero's attack value, and the hero stays at the centre.
        Assert.Equal(10 - arrows, skeleton.health);
        Assert.Same(Hero, Board.cardsDataArray[1, 1]);
    }

    [Fact]
    public void ATapOnAFarCardThatCantBeReachedPlaysTheWrongMoveAndMovesNothing()
    {
        Play(1);
        Calm();
        // Clone copies only the references, so the equality check proves the same cards sit in the
        // same cells.
        CardData[,] before = (CardData[,])Board.cardsDataArray.Clone();

        Tap(0, 2);
        scene.Run(3f);

        Assert.Equal(before, Board.cardsDataArray);
        Assert.Equal(LevelControl.GameState.WAITING, scene.level.gameState);
        Assert.NotNull(GameObject.Find("Prefabs/SoundPrefabs/WrongMoveSound(Clone)"));
    }

    [Fact]
    public void ATapWhileTheCardsMoveIsQueuedWithItsFrameAndPlayedWhenReady()
    {
        Play(1);
        Calm();
        Put(2, 1, CARDS.CardType.COIN, CARDS.CardSubType.COIN);
        CardData potionBelow = Board.cardsDataArray[0, 1];
        // The scene is not run after the key, so the tap arrives while the cards are still moving.
        scene.PressKey(KeyCode.UpArrow);

        Tap(0, 1);

        // The tapped card waits in the static queue and its frame shows the clicked sprite until
        // the move ends.
        Assert.Same(potionBelow, LevelControl.cardDataInQueToInteract);
        Assert.Equal("Textures/Objects/Frame_clicked", scene.graphics.GetGameObjectWithThisCardData(potionBelow).GetComponent<CardGraphics>().frameSpriteRenderer.sprite.name);

        // Running on lets the queued move play, so the potion it targeted is used.
        scene.Run(5f);

        Assert.Same(Hero, Board.cardsDataArray[1, 1]);
        Assert.True(potionBelow.cardDied);
    }

    [Fact]
    public void ALongPressShowsTheCardsInfoAndCloseClosesIt()
    {
        Play(1);
        CardData skeleton = Put(0, 0, CARDS.CardType.ENEMY, CARDS.CardSubType.SKELETON);

        scene.Press(0, 0, 1f);

        Assert.True(scene.menu.cardInfoPanel.activeSelf);
        Assert.Equal("Skeleton", scene.menu.cardInfoNameText.GetComponent<TextMesh>().text);
        Assert.Equal(skeleton.health.ToString(), scene.menu.cardInfoValueText.GetComponent<TextMesh>().text);

        scene.Command(new[] { "close" });

        Assert.False(scene.menu.cardInfoPanel.activeSelf);
    }
}
