/*
 * Scans the level's card grid for rows or columns made only of coins and turns every card in such
 * a line into a rare bonus with doubled bonus. It also marks old skeletons that touch a skeleton
 * of the same kind, vertically or horizontally, and upgrades them with doubled health.
 * CheckForMatchingRowsAndColumns takes a snapshot of the subtypes and then calls TurnRow,
 * TurnColumn and TurnSkeletons, which set fields on entries of
 * levelControl.logicData.cardsDataArray and queue animations through graphics. All three
 * components come from GetComponent in Awake, so they must be on the same GameObject and Awake
 * must run before any check.
 */
using static CARDS;
using UnityEngine;

public class LogicCheckForThreeCoinsInARow : MonoBehaviour
{
	private LevelControl levelControl;
	private Graphics1 graphics;
	private Achievements achievements;

	void Awake()
	{
		levelControl = GetComponent<LevelControl>();
		graphics = GetComponent<Graphics1>();
		achievements = GetComponent<Achievements>();
	}

	public void CheckForMatchingRowsAndColumns()
	{
		// rowWidth is the number of rows (the first index) and columnWidth the number of columns
		// (the second index).
		int rowWidth = levelControl.logicData.rowWidth;
		int columnWidth = levelControl.logicData.columnWidth;
		// Every check below reads this snapshot, not the live cards. TurnRow changes coins into
		// rubies or sapphires, so reading live data would stop a column from matching when it
		// shares a coin with a row that was already turned.
		CardSubType[,] cardArray = new CardSubType[rowWidth, columnWidth];

		// Make my own list of cards
		for(int row = 0; row < rowWidth; row++)
		{
			for(int column = 0; column < columnWidth; column++)
			{
				cardArray[row, column] = 
					levelControl.logicData.cardsDataArray[row, column].cardSubType;
			}
		}

		// Start with checking the rows
		for (int row = 0; row < rowWidth; row++)
		{
			// One card that is not a coin clears the flag. For example, COIN COIN SKELETON_OLD
			// stays false. The loop does not stop early.
			bool isTheWholeRowOnlyCoins = true;
			for (int column = 0; column < columnWidth; column++)
			{
				if(cardArray[row, column] != CardSubType.COIN)
				{
					isTheWholeRowOnlyCoins = false;
				}
			}

			if(isTheWholeRowOnlyCoins)
			{
				// A grid three columns wide gives rubies, and any other width gives sapphires.
				TurnRow(row);	
			}
		}

		// Then check the columns
		for(int column = 0; column < columnWidth; column++)
		{
			bool isTheWholeColumnOnlyCoins = true;
			for(int row = 0; row < rowWidth; row++)
			{
				if(cardArray[row, column] != CardSubType.COIN)
				{
					isTheWholeColumnOnlyCoins = false;
				}
			}

			if(isTheWholeColumnOnlyCoins)
			{
				TurnColumn(column);
			}
		}

		// Then check skeletons
		bool[,] shouldThisSkeletonBeTurned = new bool[rowWidth, columnWidth];
		// First set all on false
		for(int row = 0; row < rowWidth; row++)
		{
			for(int column = 0; column < columnWidth; column++)
			{
				// A new bool array already starts as false, so this loop only makes that explicit.
				shouldThisSkeletonBeTurned[row, column] = false;
			}
		}

		// Small and big skeletons pair with each other, and horned and big horned ones pair with
		// each other. A plain skeleton never pairs with a horned one.
		CardSubType smallSkelly = CardSubType.SKELETON_OLD;
		CardSubType bigSkelly = CardSubType.SKELETON_OLD_2;
		CardSubType hornedSkelly = CardSubType.SKELETON_OLD_HORNS;
		CardSubType bigHornedSkelly = CardSubType.SKELETON_OLD_HORNS_2;

		// Check rows
		for(int row = 0; row < rowWidth; row ++)
		{
			// Starting at column 1 keeps column - 1 in range, so each neighbouring pair is tested
			// once. For example, SKELETON_OLD, SKELETON_OLD_2, COIN marks columns 0 and 1.
			for(int column = 1; column < columnWidth; column ++)
			{
				if(cardArray[row, column - 1] == smallSkelly || cardArray[row, column - 1] == bigSkelly)
				{
					if(cardArray[row , column] == smallSkelly || cardArray[row, column] == bigSkelly)
					{
						shouldThisSkeletonBeTurned[row, column - 1] = true;
						shouldThisSkeletonBeTurned[row, column] = true;
					}
				}

				if(cardArray[row, column - 1] == hornedSkelly || cardArray[row, column - 1] == bigHornedSkelly)
				{
					if(cardArray[row, column] == hornedSkelly || cardArray[row, column] == bigHornedSkelly)
					{
						shouldThisSkeletonBeTurned[row, column - 1] = true;
						shouldThisSkeletonBeTurned[row, column] = true;
					}
				}
			}
		}

		// Check columns
		for(int row = 1; row < rowWidth; row ++)
		{
			// The row loop starts at 1 so that row - 1 stays in range; this is the vertical form
			// of the row pass.
			for(int column = 0; column < columnWidth; column++)
			{
				if(cardArray[row - 1, column] == smallSkelly || cardArray[row - 1, column] == bigSkelly)
				{
					if(cardArray[row, column] == smallSkelly || cardArray[row, column] == bigSkelly)
					{
						shouldThisSkeletonBeTurned[row - 1, column] = true;
						shouldThisSkeletonBeTurned[row, column] = true;
					}
				}

				if(cardArray[row - 1, column] == hornedSkelly || cardArray[row - 1, column] == bigHornedSkelly)
				{
					if(cardArray[row, column] == hornedSkelly || cardArray[row, column] == bigHornedSkelly)
					{
						shouldThisSkeletonBeTurned[row - 1, column] = true;
						shouldThisSkeletonBeTurned[row, column] = true;
					}
				}
			}
		}

		// Marked cards are passed on, but TurnSkeletons reads the live subtype, so a marked card
		// already in a _2 form is left as it is.
		TurnSkeletons(shouldThisSkeletonBeTurned);
	}

	/// <summary>
	/// The achievement call and the sound happen once per turned row, before the cards are changed.
	/// </summary>
	private void TurnRow(int row)
	{
		int columnWidth = levelControl.logicData.columnWidth;
		achievements.RubiesCreated();
		// The width decides the reward. A four-column grid plays the sapphire sound and makes
		// sapphires.
		if (columnWidth == 3)
			SingletonMono<Sound>.Instance.PlayRubySound(0f);
		else
			SingletonMono<Sound>.Instance.PlaySapphireSound(0f);

		for(int column = 0; column < columnWidth; column++)
		{
			CardData cardData = 
				levelControl.logicData.cardsDataArray[row, column];

			cardData.cardType = CardType.RARE_BONUS;
			if (columnWidth == 3)
				cardData.cardSubType = CardSubType.RUBY;
			else
				cardData.cardSubType = CardSubType.SAPPHIRE;
			
			// Doubles the current bonus, for example 5 becomes 10.
			cardData.bonus *= 2;
			graphics.ExecuteCardAnimationForThisCardData(cardData, 
				new CardAnimationInstruction(CardGraphics.AnimationType.BONUS_TEXT_INCREASE, 0.2f));
			graphics.ExecuteCardAnimationForThisCardData(cardData, 
				new CardAnimationInstruction(CardGraphics.AnimationType.CHANGE_MAIN_SPRITE_BY_MAKING_IT_SMALL_AND_LARGE, 0.2f));
		}
	}

	/// <summary>
	/// Mirrors TurnRow along a column, but uses rowWidth to choose between ruby and sapphire.
	/// </summary>
	private void TurnColumn(int column)
	{
		int rowWidth = levelControl.logicData.rowWidth;
		achievements.RubiesCreated();
		if (rowWidth == 3)
			SingletonMono<Sound>.Instance.PlayRubySound(0f);
		else
			SingletonMono<Sound>.Instance.PlaySapphireSound(0f);

		for(int row = 0; row < rowWidth; row++)
		{
			CardData cardData = 
				levelControl.logicData.cardsDataArray[row, column];

			cardData.cardType = CardType.RARE_BONUS;
			if (rowWidth == 3)
				cardData.cardSubType = CardSubType.RUBY;
			else
				cardData.cardSubType = CardSubType.SAPPHIRE;
			cardData.bonus *= 2;
			graphics.ExecuteCardAnimationForThisCardData(cardData, 
				new CardAnimationInstruction(CardGraphics.AnimationType.BONUS_TEXT_INCREASE, 0.2f));
			graphics.ExecuteCardAnimationForThisCardData(cardData, 
				new CardAnimationInstruction(CardGraphics.AnimationType.CHANGE_MAIN_SPRITE_BY_MAKING_IT_SMALL_AND_LARGE, 0.2f));
		}
	}

	/// <summary>
	/// Only SKELETON_OLD and SKELETON_OLD_HORNS change. Each becomes its _2 form with doubled
	/// health, for example 3 becomes 6.
	/// </summary>
	private void TurnSkeletons(bool[,] shouldThisSkeletonBeTurned)
	{
		int rowWidth = levelControl.logicData.rowWidth;
		int columnWidth = levelControl.logicData.columnWidth;
		// Check rows
		for(int row = 0; row < rowWidth; row ++)
		{
			for(int column = 0; column < columnWidth; column ++)
			{
				if(shouldThisSkeletonBeTurned[row, column] == true)
				{
					if(levelControl.logicData.cardsDataArray[row, column].cardSubType == CardSubType.SKELETON_OLD)
					{
						CardData cardData = 
							levelControl.logicData.cardsDataArray[row, column];
						cardData.cardSubType = CardSubType.SKELETON_OLD_2;
						cardData.health *= 2;
						graphics.ExecuteCardAnimationForThisCardData(cardData, 
							new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_INCREASE, 0.2f));
						graphics.ExecuteCardAnimationForThisCardData(cardData, 
							new CardAnimationInstruction(CardGraphics.AnimationType.CHANGE_MAIN_SPRITE_BY_MAKING_IT_SMALL_AND_LARGE, 0.2f));
					}

					// This second test reads the subtype again. After the first branch sets
					// SKELETON_OLD_2, this test does not match, so a card is upgraded at most once
					// per call.
					if(levelControl.logicData.cardsDataArray[row, column].cardSubType == CardSubType.SKELETON_OLD_HORNS)
					{
						CardData cardData = 
							levelControl.logicData.cardsDataArray[row, column];
						cardData.health *= 2;
						cardData.cardSubType = CardSubType.SKELETON_OLD_HORNS_2;
						graphics.ExecuteCardAnimationForThisCardData(cardData, 
							new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_INCREASE, 0.2f));
						graphics.ExecuteCardAnimationForThisCardData(cardData, 
							new CardAnimationInstruction(CardGraphics.AnimationType.CHANGE_MAIN_SPRITE_BY_MAKING_IT_SMALL_AND_LARGE, 0.2f));
					}
				}
			}
		}
	}
}
