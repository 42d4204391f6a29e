/*
 * Reads and writes each dungeon's high score and unlock flag, and reports what unlocking it costs.
 * IDs below 10 use per-dungeon arrays in gameAndCharacterData. IDs 10 to 14 have no arrays; each
 * instead shares one stat field, storing the high score in the tens and up and the unlock flag in
 * the last decimal digit. Getters and setters for these IDs must use the same encoding, and
 * writing one half keeps the other. IDs above 14 read as high score 0, locked, threshold 1000 and
 * 5 emeralds, and setting them changes nothing.
 */
using UnityEngine;

public class DungeonsHighScoresAndUnlocks : MonoBehaviour {

	//Instances

		public MenuManager menuManager;

    //End Instances



    public DungeonsHighScoresAndUnlocks() {
    } //constructor



	// Use this for initialization
	void Awake () {
		// MenuManager must be on the same object.
		menuManager = this.GetComponent<MenuManager>();
	}



    //methods
    public int GetThisDungeonHighScore(int dungeonID) {
		// IDs below 10, negatives included, index the arrays directly.
		if (dungeonID < 10) {
			return menuManager.gameAndCharacterData.thisDungeonHighScore [dungeonID];
		} else if (dungeonID == 10) {
			// Integer division drops the flag digit: 4571 gives high score 457.
			return (int)(menuManager.gameAndCharacterData.maxEnemiesSlayedInARow / 10);
		} else if (dungeonID == 11) {
			return (int)(menuManager.gameAndCharacterData.timesGameWasLaunched / 10);
		} else if (dungeonID == 12) {
			return (int)(menuManager.gameAndCharacterData.totalDaysPlayed / 10);
		}  else if (dungeonID == 13) {
			return (int)(menuManager.gameAndCharacterData.maxDaysPlayedInARow / 10);
		} else if (dungeonID == 14) {
			return (int)(menuManager.gameAndCharacterData.maxScore / 10);
		}
		return 0;
	}

	public void SetThisDungeonHighScore(int dungeonID, int highScore) {
		if (dungeonID < 10) {
			menuManager.gameAndCharacterData.thisDungeonHighScore [dungeonID] = highScore;
		} else if (dungeonID == 10) {
			// Keeps the unlock digit: 4571 set to high score 500 becomes 5001.
			int lastDigit = (int)(menuManager.gameAndCharacterData.maxEnemiesSlayedInARow % 10);
			menuManager.gameAndCharacterData.maxEnemiesSlayedInARow = highScore * 10 + lastDigit;
		} else if (dungeonID == 11) {
			int lastDigit = (int)(menuManager.gameAndCharacterData.timesGameWasLaunched % 10);
			menuManager.gameAndCharacterData.timesGameWasLaunched = highScore * 10 + lastDigit;
		} else if (dungeonID == 12) {
			int lastDigit = (int)(menuManager.gameAndCharacterData.totalDaysPlayed % 10);
			menuManager.gameAndCharacterData.totalDaysPlayed = highScore * 10 + lastDigit;
		} else if (dungeonID == 13) {
			int lastDigit = (int)(menuManager.gameAndCharacterData.maxDaysPlayedInARow % 10);
			menuManager.gameAndCharacterData.maxDaysPlayedInARow = highScore * 10 + lastDigit;
		} else if (dungeonID == 14) {
			int lastDigit = (int)(menuManager.gameAndCharacterData.maxScore % 10);
			menuManager.gameAndCharacterData.maxScore = highScore * 10 + lastDigit;
		}
	}

	public int GetHighScoreToUnlockThisDungeon(int dungeonID) {
		// IDs 10 to 14 have fixed thresholds here rather than values in saved data.
		if (dungeonID < 10) {
			return menuManager.gameAndCharacterData.scoreToUnlockDungeons [dungeonID];
		} else if (dungeonID == 10) {
			return 2000;
		} else if (dungeonID == 11) {
			return 2000;
		} else if (dungeonID == 12) {
			return 2500;
		} else if (dungeonID == 13) {
			return 2500;
		} else if (dungeonID == 14) {
			return 2500;
		}
		return 1000;
	}

	public int GetEmeraldsToUnlockThisDungeon(int dungeonID) {
		// Emerald costs for IDs 10 to 14 are likewise fixed in code.
		if (dungeonID < 10) {
			return menuManager.gameAndCharacterData.emeraldsToUnlockDungeons [dungeonID];
		} else if (dungeonID == 10) {
			return 5;
		} else if (dungeonID == 11) {
			return 5;
		} else if (dungeonID == 12) {
			return 10;
		} else if (dungeonID == 13) {
			return 10;
		} else if (dungeonID == 14) {
			return 5;
		}
		return 5;
	}

	public bool GetIfThisDungeonIsUnlocked(int dungeonID) {
		if (dungeonID < 10) {
			return menuManager.gameAndCharacterData.thisDungeonUnlocked [dungeonID];
		} else if (dungeonID == 10) {
			int lastDigit = (int)(menuManager.gameAndCharacterData.maxEnemiesSlayedInARow % 10);
			// Any nonzero last digit counts as unlocked, though the setter only ever writes 0 or
			// 1.
			if (lastDigit == 0) {
				return false;
			}
			return true;
		} else if (dungeonID == 11) {
			int lastDigit = (int)(menuManager.gameAndCharacterData.timesGameWasLaunched % 10);
			if (lastDigit == 0) {
				return false;
			}
			return true;
		} else if (dungeonID == 12) {
			int lastDigit = (int)(menuManager.gameAndCharacterData.totalDaysPlayed % 10);
			if (lastDigit == 0) {
				return false;
			}
			return true;
		} else if (dungeonID == 13) {
			int lastDigit = (int)(menuManager.gameAndCharacterData.maxDaysPlayedInARow % 10);
			if (lastDigit == 0) {
				return false;
			}
			return true;
		} else if (dungeonID == 14) {
			int lastDigit = (int)(menuManager.gameAndCharacterData.maxScore % 10);
			if (lastDigit == 0) {
				return false;
			}
			return true;
		}
		return false;
	}

	public void SetIfThisDungeonIsUnlocked(int dungeonID, bool isUnlocked) {
		if (dungeonID < 10) {
			menuManager.gameAndCharacterData.thisDungeonUnlocked [dungeonID] = isUnlocked;
		} else if (dungeonID == 10) {
			// Keeps the high score and rewrites only the last digit: 4570 set to unlocked becomes
			// 4571, and set back to locked becomes 4570.
			int highScore = (int)(menuManager.gameAndCharacterData.maxEnemiesSlayedInARow / 10);
			int isUnlockedInt = 0;
			if (isUnlocked) {
				isUnlockedInt = 1;
			}
			menuManager.gameAndCharacterData.maxEnemiesSlayedInARow = highScore * 10 + isUnlockedInt;
		} else if (dungeonID == 11) {
			int highScore = (int)(menuManager.gameAndCharacterData.timesGameWasLaunched / 10);
			int isUnlockedInt = 0;
			if (isUnlocked) {
				isUnlockedInt = 1;
			}
			menuManager.gameAndCharacterData.timesGameWasLaunched = highScore * 10 + isUnlockedInt;
		} else if (dungeonID == 12) {
			int highScore = (int)(menuManager.gameAndCharacterData.totalDaysPlayed / 10);
			int isUnlockedInt = 0;
			if (isUnlocked) {
				isUnlockedInt = 1;
			}
			menuManager.gameAndCharacterData.totalDaysPlayed = highScore * 10 + isUnlockedInt;
		} else if (dungeonID == 13) {
			int highScore = (int)(menuManager.gameAndCharacterData.maxDaysPlayedInARow / 10);
			int isUnlockedInt = 0;
			if (isUnlocked) {
				isUnlockedInt = 1;
			}
			menuManager.gameAndCharacterData.maxDaysPlayedInARow = highScore * 10 + isUnlockedInt;
		} else if (dungeonID == 14) {
			int highScore = (int)(menuManager.gameAndCharacterData.maxScore / 10);
			int isUnlockedInt = 0;
			if (isUnlocked) {
				isUnlockedInt = 1;
			}
			menuManager.gameAndCharacterData.maxScore = highScore * 10 + isUnlockedInt;
		}
	}
}
