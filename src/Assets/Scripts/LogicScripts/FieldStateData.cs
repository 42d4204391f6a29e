// Its here to calculate difficulty of each field (to balance potion usage according to the field difficulty)

using UnityEngine;

/// <summary>
/// Value type, so a copy taken from another holder is independent: NullifyData on a copy leaves the
/// original's counters unchanged.
/// </summary>
public struct FieldStateData {
    public int numberOfCoinsOnTheMap;
	public int numberOfHealthsOnTheMap;
	public int numberOfSwordsOnTheMap;
	public int numberOfWandsOnTheMap;
	public int numberOfWeaponsOnTheMap;
	public int numberOfWeakEnemies;
	public int numberOfMediumEnemies;
	public int numberOfHardEnemies;
	public int numberOfBossEnemies;
	public int numberOfEnemiesTotal;
	public int numberOfTraps;
	public int totalEnemiesHealth;
	public int characterHealth;
	public int maxCharacterHealth;
    public int currentDifficulty;


    /// <summary>
    /// Zeroes every field, including the character health values and currentDifficulty, not just
    /// the map counts.
    /// </summary>
    public void NullifyData(){
        // resets the counters in one call, instead of creating the struct anew with {}
	    numberOfCoinsOnTheMap = 0;
	    numberOfHealthsOnTheMap = 0;
	    numberOfSwordsOnTheMap = 0;
	    numberOfWandsOnTheMap = 0;
	    numberOfWeaponsOnTheMap = 0;
		numberOfWeakEnemies = 0;
		numberOfMediumEnemies = 0;
		numberOfHardEnemies = 0;
		numberOfBossEnemies = 0;
		numberOfEnemiesTotal = 0;
		numberOfTraps = 0;
		totalEnemiesHealth = 0;
		characterHealth = 0;
		maxCharacterHealth = 0;
		currentDifficulty = 0;
    }
}
