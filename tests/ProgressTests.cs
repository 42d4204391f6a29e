/*
 * Drives a loaded game scene through menu clicks, key presses and commands to check how player
 * progress is kept. It covers gold, high scores, unlocks and language being written to the save
 * folder and read back, and a damaged save falling back to a new player. It also covers
 * achievements reported to Steam, the tutorial, a saved level in play, and the sound volume. Each
 * test starts from the scene the SceneTest base builds in a temporary folder. Several tests
 * replace scene with GameScene.Load, so what was saved is read afresh from that folder.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Steamworks;
using UnityEngine;
using Xunit;

public class ProgressTests : SceneTest
{
    /// <summary>
    /// Reads the progress held by the current scene's menu; after scene is replaced by a reload it
    /// gives the new scene's copy, so assertions after a reload see values loaded from disk.
    /// </summary>
    GameAndCharacterData Progress => scene.menu.gameAndCharacterData;

    /// <summary>
    /// Earns exactly gold in one move: Calm makes every other card a small health potion, a coin
    /// worth gold is put at row 2, column 1, which the up key moves the hero onto, and Key waits 3
    /// seconds for the turn to end.
    /// </summary>
    void TakeCoinWorth(int gold)
    {
        Calm();
        Put(2, 1, CARDS.CardType.COIN, CARDS.CardSubType.COIN).bonus = gold;
        Key(KeyCode.UpArrow);
    }

    [Fact]
    public void ProgressIsWrittenWhenALevelStartsAndLoadedAtTheNextStart()
    {
        // Starting a level saves these values, so the fresh load below must read back 77.
        Progress.totalGoldInPosession = 77;
        Progress.characterSelected = 0;

        Play(1);
        // The reload reads from the same persistentDataPath folder, so Progress now holds what was
        // written when level 1 started.
        scene = GameScene.Load();
        scene.Run(1f);

        Assert.Equal(77, Progress.totalGoldInPosession);
        // Play cleared showTutorial before starting the level, and that cleared flag is what was
        // saved.
        Assert.False(Progress.showTutorial);
    }

    [Fact]
    public void ADamagedSaveGivesANewPlayersProgress()
    {
        // Six bytes that are not a valid save; loading must fall back to new-player values instead
        // of failing.
        File.WriteAllBytes(Path.Combine(folder, "gameSave.dat"), new byte[] { 0, 1, 2, 3, 4, 5 });

        scene = GameScene.Load();
        scene.Run(1f);

        Assert.True(Progress.firstLaunch);
        Assert.True(Progress.showTutorial);
        // A new player has only the first hero unlocked; Take(2) checks the first two entries.
        Assert.Equal(new[] { true, false }, Progress.thisCharacterUnlocked.Take(2));
    }

    [Fact]
    public void AScoreSetsTheHighScoresAndUnlocksAHeroAPowerAndADungeonWhichCanThenBePlayed()
    {
        Play(1);

        // Scoring 200 in dungeon 1 sets both the dungeon's and the hero's high score and unlocks
        // the next hero, power and dungeon, each with its own panel.
        TakeCoinWorth(200);

        Assert.Equal(200, scene.menu.dungeonsHighScoresAndUnlocks.GetThisDungeonHighScore(0));
        Assert.Equal(200, Progress.thisCharacterHighScore[0]);
        Assert.True(Progress.thisCharacterUnlocked[1]);
        Assert.True(Progress.thisPowerUnlocked[1]);
        Assert.True(Progress.thisDungeonUnlocked[1]);
        Assert.True(scene.menu.characterUnlockedPanel.activeSelf);
        Assert.True(scene.menu.powerUnlockedPanel.activeSelf);
        Assert.True(scene.menu.dungeonUnlockedPanel.activeSelf);

        // The panels are closed and the level is left so the menu can start dungeon 2; the
        // assertions then show the unlock lets it start.
        scene.Command(new[] { "close" });
        scene.Command(new[] { "leave" });
        Play(2);

        Assert.Equal(2, scene.level.currentLevel);
        Assert.Same(scene.menu.battleScreen, scene.menu.activeScreen);
    }

    [Fact]
    public void TheHighScoreOfDungeonElevenIsKeptBesideItsUnlock()
    {
        // Dungeon 11 is stored at index 10; it is unlocked directly so Play(11) is allowed to
        // start it.
        scene.menu.dungeonsHighScoresAndUnlocks.SetIfThisDungeonIsUnlocked(10, true);
        Play(11);

        TakeCoinWorth(50);

        // The high score equals the coin's worth times Board.coinsMultiplier, and both it and the
        // unlock flag are read from the same index 10.
        Assert.Equal(50 * Board.coinsMultiplier, scene.menu.dungeonsHighScoresAndUnlocks.GetThisDungeonHighScore(10));
        Assert.True(scene.menu.dungeonsHighScoresAndUnlocks.GetIfThisDungeonIsUnlocked(10));
    }

    [Fact]
    public void AnAchievementReachedOpensItsPanelAndIsSentToSteam()
    {
        // The achievement is cleared first, so the later read proves this run sent it.
        SteamUserStats.ClearAchievement("NEW_ACHIEVEMENT_1_9");
        Play(1);
        // Gold is set one short of the target for achievement slot 7, so taking the coin must
        // reach it.
        Progress.totalGoldInPosession = Progress.achievementTargetValue[7] - 1;

        TakeCoinWorth(5);

        Assert.True(Progress.achievementUnlocked[7]);
        Assert.True(scene.menu.achievementUnlockedPanel.activeSelf);
        SteamUserStats.GetAchievement("NEW_ACHIEVEMENT_1_9", out bool sent);
        Assert.True(sent);
    }

    [Fact]
    public void TheSteamClientsLanguageGivesTheGamesLanguageAtTheStartUnlessThePlayerChoseOne()
    {
        try
        {
            // The client language is shared by every later test, so it is replaced here and put
            // back in finally.
            SteamUtils.language = "german";
            scene = GameScene.Load();
            scene.Run(2f);
            // With no choice made in the menu, the language id is taken from the client language.
            Assert.Equal(13, Progress.languageID);

            // Marking the language as chosen in the menu and saving makes the next load keep 11,
            // though the client language is still german.
            Progress.languageID = 11;
            Progress.languageWasChangedInMenuBefore = true;
            Progress.SaveData();
            scene = GameScene.Load();
            scene.Run(2f);
            Assert.Equal(11, Progress.languageID);
        }
        finally
        {
            SteamUtils.language = "english";
        }
    }

    [Fact]
    public void ANewPlayerSeesTheTutorialOnceAndThenTheGameWaitsForTheFirstMove()
    {
        // Starts dungeon 1 without Play, so showTutorial keeps its new-player value and the
        // tutorial opens.
        scene.menu.SelectDungeonButtonClick(1);
        scene.Run(4f);

        Assert.Equal(LevelControl.GameState.TUTORIAL, scene.level.gameState);
        Assert.True(scene.tutorial.buttonGameObject.activeSelf);
        Assert.NotNull(GameObject.Find("TutorialSlide1(Clone)"));

        // Six ok commands step through the six slides; the last one closes the tutorial.
        for (int slide = 0; slide < 6; slide++)
            scene.Command(new[] { "ok" });
        scene.Run(1f);

        Assert.Equal(LevelControl.GameState.WAITING, scene.level.gameState);
        Assert.False(scene.tutorial.buttonGameObject.activeSelf);
        Assert.Null(GameObject.Find("TutorialSlide6(Clone)"));

        // Leaving and starting again goes straight to WAITING, so the tutorial is not shown a
        // second time.
        scene.menu.LeaveLevelButtonClick();
        scene.menu.SelectDungeonButtonClick(1);

        Assert.Equal(LevelControl.GameState.WAITING, scene.level.gameState);
    }

    [Fact]
    public void TheLevelInPlayIsSavedAndLoadedBackWithTheSameCards()
    {
        Play(1);
        // Save writes levelSave.dat into the test folder; LoadLogicData reads it back as a new
        // LogicData.
        LevelSaveLoad levelSave = new LevelSaveLoad(scene.level);

        levelSave.Save();
        LogicData loaded = levelSave.LoadLogicData();

        Assert.True(File.Exists(Path.Combine(folder, "levelSave.dat")));
        // Each card is matched with the card at the same row and column of the loaded board,
        // comparing the fields that define it.
        foreach (CardData card in Board.cardsDataArray)
        {
            CardData copy = loaded.cardsDataArray[card.row, card.column];
            Assert.Equal((card.ID, card.cardSubType, card.health, card.bonus), (copy.ID, copy.cardSubType, copy.health, copy.bonus));
        }
        // After loading, the hero must be the same object as the centre card, not a separate copy.
        Assert.Same(loaded.characterCardData, loaded.cardsDataArray[1, 1]);
    }

    [Fact]
    public void ALevelSaveHoldingAnotherTypeIsRefused()
    {
        // A valid serialized object of the wrong type is written as the level save; loading it
        // must throw SerializationException instead of returning a board.
        using (FileStream file = File.Create(Path.Combine(folder, "levelSave.dat")))
            new BinaryFormatter().Serialize(file, new System.Collections.Generic.List<int> { 1, 2, 3 });

        Assert.Throws<SerializationException>(() => new LevelSaveLoad(scene.level).LoadLogicData());
    }

    [Fact]
    public void TheTestDeckDealsItsCardsInOrder()
    {
        Play(1);

        // The test variant deals from a fixed sequence, so the order of these two calls decides
        // which card lands in which cell.
        scene.level.logicNewCard.CreateNonCharacterCardDataTestVariant(0, 0);
        CardData first = Board.cardsDataArray[0, 0];
        scene.level.logicNewCard.CreateNonCharacterCardDataTestVariant(0, 1);
        CardData second = Board.cardsDataArray[0, 1];

        Assert.Equal((CARDS.CardSubType.SCAR_ZOMBIE, 3, CARDS.CardType.ENEMY), (first.cardSubType, first.health, first.cardType));
        Assert.Equal((CARDS.CardSubType.ICE_1, 14, 2), (second.cardSubType, second.health, second.bombTimer));
    }

    [Fact]
    public void EverySoundPlaysItsPrefabAndTheBattleVolumeFollowsTheSetting()
    {
        // Every public Sound method whose name starts with Play is called by reflection on the
        // shared instance, with 0 as its one argument.
        var sounds = typeof(Sound).GetMethods().Where(m => m.Name.StartsWith("Play")).ToList();
        foreach (var play in sounds)
            play.Invoke(SingletonMono<Sound>.Instance, new object[] { 0f });
        scene.Run(1f);

        // Each call must leave one sound prefab clone in the scene, so the clone count equals the
        // method count.
        Assert.Equal(sounds.Count, Engine.SceneObjects.Count(o => o.name.StartsWith("Prefabs/SoundPrefabs/") && o.name.EndsWith("(Clone)")));

        // The sound setting is read when a level starts: off gives volume 0, and on, after leaving
        // and starting again, gives 0.7.
        Progress.sounIsOn = false;
        Play(1);
        Assert.Equal(0f, AudioListener.volume);
        Progress.sounIsOn = true;
        scene.Command(new[] { "leave" });
        Play(1);
        Assert.Equal(0.7f, AudioListener.volume);
    }
}
