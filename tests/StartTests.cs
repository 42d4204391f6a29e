/*
 * Checks the first screens: the main menu shows after loading, and dungeon 1 starts on the battle
 * screen. Its three-by-three board has card objects that each show their own card data, with the
 * knight at the centre holding his starting weapon and full health. A locked dungeon leaves the
 * dungeon selection screen showing, with no board and no card objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void TheMenuShowsFirstAndDungeonOneStartsWithTheHeroInTheCentre()
    {
        Assert.Same(scene.menu.mainMenuScreen, scene.menu.activeScreen);

        Play(1);

        Assert.Same(scene.menu.battleScreen, scene.menu.activeScreen);
        Assert.Equal("SlideRight", Camera.main.GetComponent<Animator>().lastTrigger);
        Assert.Equal(LevelControl.GameState.WAITING, scene.level.gameState);
        GameObject[] cards = GameObject.FindGameObjectsWithTag("CardObject");
        Assert.Equal(9, cards.Length);
        for (int row = 0; row < 3; row++)
            for (int column = 0; column < 3; column++)
                Assert.Same(Board.cardsDataArray[row, column], scene.CardObject(row, column).GetComponent<CardGraphics>().thisCardData);
        CardData hero = Board.cardsDataArray[1, 1];
        Assert.Same(Board.characterCardData, hero);
        Assert.Equal(CARDS.CardSubType.CHARACTER_KNIGHT, hero.cardSubType);
        // The expected weapon comes from the game's own lookup for the knight in dungeon 1.
        Assert.Equal(scene.gameManager.GetComponent<CARDS>().GetStartingWeaponBasedOnCharacter(hero.cardSubType, 1), hero.weaponSubTypeInPosession);
        Assert.Equal("10/10", scene.CardObject(1, 1).GetComponent<CardGraphics>().healthText.GetComponent<TextMesh>().text);
    }

    [Fact]
    public void ALockedDungeonDoesNotStart()
    {
        scene.menu.MainMenuPlayButtonClick();

        // Dungeon 2 is locked for a new player, so the click is refused.
        Play(2);

        Assert.Same(scene.menu.selectDungeonScreen, scene.menu.activeScreen);
        Assert.Null(Board);
        Assert.Empty(GameObject.FindGameObjectsWithTag("CardObject"));
    }
}
