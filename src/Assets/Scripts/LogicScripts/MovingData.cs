/*
 * Holds one step of card movement: up to three cards, their grid positions before moving, their
 * directions, and the freed position. MovingOrder fills slot 0 with the main card and later slots
 * with the chain behind it; unfilled slots keep a null card and Direction.NULL.
 */
using UnityEngine;

public class MovingData{
    /// <summary>
    /// Row and column of the last card in the chain: slot 2 if it is filled, otherwise slot 1.
    /// </summary>
    public Vector2 newCardPos;
    public Vector2 [] arrayOfCardsCoordinatesBeforeMovement;
    public LevelControl.Direction [] directionArray;
    public CardData [] cardsToMove;

    public MovingData(){
        arrayOfCardsCoordinatesBeforeMovement = new Vector2[3];
        directionArray = new LevelControl.Direction[3];
        cardsToMove = new CardData[3];
        // Must run after the three arrays are allocated, since it writes into every slot.
        NullifyData();
    }


    void NullifyData()
    {
        newCardPos = new Vector2 (0, 0);
        for (int i = 0; i < 3; i++){
            arrayOfCardsCoordinatesBeforeMovement[i] = new Vector2 (0, 0);
            directionArray[i] = LevelControl.Direction.NULL;
            cardsToMove[i] = null;
        }
    }


    public void PrintCurrentDataForTesting()
    {
        Debug.Log("newCardPos = " + newCardPos);
        for (int i = 0; i < 3; i++){
            Debug.Log(i + ") card before movement = " + arrayOfCardsCoordinatesBeforeMovement[i]);
            Debug.Log(i + ") direction = " + directionArray[i].ToString());
        }
    }
} 
