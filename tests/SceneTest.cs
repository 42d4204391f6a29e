using System;
using System.IO;
using UnityEngine;

// A scene of the test's own: a dealt-from-seed game with its progress in a folder of its own.
public abstract class SceneTest : IDisposable
{
    protected readonly string folder = Directory.CreateTempSubdirectory("game").FullName;
    protected GameScene scene;

    protected SceneTest()
    {
        Application.persistentDataPath = folder;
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
        scene.Run(3f);
    }

    protected LogicData Board => scene.level.logicData;
}
