using UnityEngine;

public class MovingOrder : MonoBehaviour {

    LogicHelperMethods logicHelperMethods;
    LevelControl levelControl;

    void Awake () {
        logicHelperMethods = GetComponent<LogicHelperMethods>();
        levelControl = GetComponent<LevelControl>();
    }


    public MovingData CreateMovingDataBasedOnCharacterPosAndOtherCardPos(Vector2 mainPos, Vector2 emptyPos)
    {
        MovingData movingData = new MovingData();
        // used for direction calculation
        int mainPosX = (int)mainPos.x; int mainPosY = (int)mainPos.y;
        int emptyPosX = (int)emptyPos.x; int emptyPosY = (int)emptyPos.y;
        // first card need to know its direction - so others cab be calculated based on the same rulres of say - up, up, up (if its in empty space)
        // another reason is that we encapsulate everything in moving order script, and each new time for new movement we will calculate moving data again in script, and will pass to grapchisc (as maximum is 3)  
        LevelControl.Direction directionForFirstCard = LevelControl.Direction.NULL;
        // if main card is in up from empty space, it need to go down
        if (mainPosX > emptyPosX){
            directionForFirstCard = LevelControl.Direction.DOWN;
        }
        // if main card is in down from empty space, it need to go up
        if (mainPosX < emptyPosX){
            directionForFirstCard = LevelControl.Direction.UP;
        }
        // if main card is in left from empty space, it need to go right
        if (mainPosY > emptyPosY){
            directionForFirstCard = LevelControl.Direction.LEFT;
        }
        // if main card is in right from empty space, it need to go left
        if (mainPosY < emptyPosY){
            directionForFirstCard = LevelControl.Direction.RIGHT;
        }
        // calculate first card data
        movingData.cardsToMove[0] = levelControl.logicData.cardsDataArray[(int)mainPos.x, (int)mainPos.y];
        movingData.arrayOfCardsCoordinatesBeforeMovement[0] = mainPos;
        movingData.directionArray[0] = directionForFirstCard;
        // now we get opposite direction from the first - so we can move to the "next" direction - in opposite direction from the first one
        LevelControl.Direction directionForSecondCard = logicHelperMethods.GetGetTheOppositeDirection(directionForFirstCard);
        // if card can move - we can use next card as a parameter - but if card cannot move - card will be 0
        // if player has made his way through just one card - he needs to move while this condition is valid - we do these manipulations to not write the same operations few times (probably some shorter way exists)
        if (logicHelperMethods.GetCardInThisDirectionFromThisCard(movingData.cardsToMove[0], directionForSecondCard) != null){
            // calculate second card data
            movingData.cardsToMove[1] = logicHelperMethods.GetCardInThisDirectionFromThisCard(movingData.cardsToMove[0], directionForSecondCard);
            movingData.arrayOfCardsCoordinatesBeforeMovement[1] = new Vector2(movingData.cardsToMove[1].row, movingData.cardsToMove[1].column);
            movingData.directionArray[1] = directionForFirstCard;
        }
        // its a bit silly method - with a lot of repetition - but we dont want to do any while statemnts yet - for easier debug
        // if player has made his way through just two cards - he needs to move while this condition is valid
        if (logicHelperMethods.GetCardInThisDirectionFromThisCard(movingData.cardsToMove[1], directionForSecondCard) != null){
            // calculate third card data
            movingData.cardsToMove[2] = logicHelperMethods.GetCardInThisDirectionFromThisCard(movingData.cardsToMove[1], directionForSecondCard);
            movingData.arrayOfCardsCoordinatesBeforeMovement[2] = new Vector2(movingData.cardsToMove[2].row, movingData.cardsToMove[2].column);
            movingData.directionArray[2] = directionForFirstCard;
        }
        // if template didnt calculate card moving, but if it is possible to calculate it this way:
        if (movingData.cardsToMove[1] == null){
            LevelControl.Direction directionForFirstCardInClockWise = logicHelperMethods.GetNewDirectionClockwise(directionForFirstCard);
            directionForFirstCardInClockWise = logicHelperMethods.GetGetTheOppositeDirection(directionForFirstCardInClockWise);
            directionForSecondCard = logicHelperMethods.GetGetTheOppositeDirection(directionForFirstCardInClockWise);
            if (!logicHelperMethods.CanIMoveInThisDirectionFromThisCardWithoutGoingOutOfTheArrayBoundaries(movingData.cardsToMove[0], directionForSecondCard)){
                directionForFirstCardInClockWise = logicHelperMethods.GetGetTheOppositeDirection(directionForFirstCardInClockWise);
                directionForSecondCard = logicHelperMethods.GetGetTheOppositeDirection(directionForFirstCardInClockWise);
            }
            if (logicHelperMethods.GetCardInThisDirectionFromThisCard(movingData.cardsToMove[0], directionForSecondCard) != null){
                // calculate second card data
                movingData.cardsToMove[1] = logicHelperMethods.GetCardInThisDirectionFromThisCard(movingData.cardsToMove[0], directionForSecondCard);
                movingData.arrayOfCardsCoordinatesBeforeMovement[1] = new Vector2(movingData.cardsToMove[1].row, movingData.cardsToMove[1].column);
                movingData.directionArray[1] = directionForFirstCardInClockWise;
            }
            // its a bit silly method - with a lot of repetition - but we dont want to do any while statemnts yet - for easier debug
            // if player has made his way through just two cards - he needs to move while this condition is valid
            if (logicHelperMethods.GetCardInThisDirectionFromThisCard(movingData.cardsToMove[1], directionForSecondCard) != null){
                // calculate third card data
                movingData.cardsToMove[2] = logicHelperMethods.GetCardInThisDirectionFromThisCard(movingData.cardsToMove[1], directionForSecondCard);
                movingData.arrayOfCardsCoordinatesBeforeMovement[2] = new Vector2(movingData.cardsToMove[2].row, movingData.cardsToMove[2].column);
                movingData.directionArray[2] = directionForFirstCardInClockWise;
            }
        }

        // check if this is a chain with three cards - this is chain
        if (movingData.cardsToMove[2] != null){
            movingData.newCardPos = new Vector2(movingData.cardsToMove[2].row, movingData.cardsToMove[2].column);
        }
        else {
            movingData.newCardPos = new Vector2(movingData.cardsToMove[1].row, movingData.cardsToMove[1].column);
        }
        return movingData;
    }
}
