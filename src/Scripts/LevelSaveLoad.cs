using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;

public class LevelSaveLoad {

    LevelControl levelControl;

    public LevelSaveLoad(LevelControl levelControlReference) {
        levelControl = levelControlReference;
    }

    public void Save() {
        BinaryFormatter formatter = new BinaryFormatter();

        PrintWrapper.Print("save location = " + Application.persistentDataPath);

        FileStream file = File.Create(Application.persistentDataPath + "/levelSave.dat"); //create file with this name

        formatter.Serialize(file, levelControl.logicData); //serialize data to the file
        file.Close();

    }

    public LogicData LoadLogicData() {
        BinaryFormatter formatter = new BinaryFormatter();
        FileStream file = File.Open(Application.persistentDataPath + "/levelSave.dat", FileMode.Open);

        LogicData logicData = (LogicData)formatter.Deserialize(file);

        file.Close();

       PrintWrapper.Print("LoadLogicData finished!");

        return logicData;
    }
}

[System.Serializable]
public class SerializedLevelData : MonoBehaviour{
}
