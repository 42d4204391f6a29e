using System;
using System.IO;
using UnityEngine;

// A scene of the test's own: a dealt-from-seed game with its progress in a folder of its own.
public abstract class SceneTest : IDisposable
{
    /// <summary>
    /// Each test's progress goes to its own temporary folder.
    /// </summary>
    protected readonly string folder = Directory.CreateTempSubdirectory("game").FullName;
    protected GameScene scene;

    protected SceneTest()
    {
        Application.persistentDataPath = folder;
        // A fixed seed deals the same cards on every run.
        UnityEngine.Random.InitState(7);
        scene = GameScene.Load();
        scene.Run(2f);
    }

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }

    // starts a dungeon through the menu's handler, with the tutorial already seen
    protected void Play(int dungeon)
    {
        scene.menu.gameAndCharacterData.showTutorial = false;
        scene.menu.SelectDungeonButtonClick(dungeon);
        // Three seconds lets the start, camera slide included, finish before the test looks.
        scene.Run(3f);
    }

    protected LogicData Board => scene.level.logicData;
    protected CardData Hero => scene.level.logicData.characterCardData;

    // puts a known card where the test needs it, with the game's own dealing (which may hide a card in a chest)
    protected CardData Put(int row, int column, CARDS.CardType type, CARDS.CardSubType subType)
    {
        // Dealing may give another card, such as a chest holding this one. Retry until the subtype
        // matches. A subtype that is never dealt here never ends the loop.
        do
            scene.level.logicNewCard.ChangeCardAtThisLocation(row, column, type, subType);
        while (Board.cardsDataArray[row, column].cardSubType != subType);
        // Redraw, so the card object shows the new data.
        scene.CardObject(row, column).GetComponent<CardGraphics>().CreateOrRefreshVisuals();
        return Board.cardsDataArray[row, column];
    }

    // every card but the hero becomes a small health potion, which does nothing in the world's turn
    protected void Calm()
    {
        // The bounds come from the board, so a 4 by 4 dungeon is covered too.
        for (int row = 0; row < Board.rowWidth; row++)
            for (int column = 0; column < Board.columnWidth; column++)
                if (Board.cardsDataArray[row, column] != Hero)
                    Put(row, column, CARDS.CardType.HEALTH, CARDS.CardSubType.HEALTH_SMALL);
    }

    protected void Key(KeyCode key)
    {
        scene.PressKey(key);
        // Three seconds lets the move and the world's turn finish.
        scene.Run(3f);
    }
}
