/*
 * Computes world positions for cards in a square 3x3 or 4x4 grid centred on the origin, and the
 * spacing between neighbouring card centres. Awake derives the 4x4 card size from the 3x3 size and
 * computes an origin and step for both grids once. The public getters then pick one set by reading
 * the grid size from the LevelControl on the same GameObject.
 */
using UnityEngine;

public class CardDimentions : MonoBehaviour {
    //CHANGE THESE VALUES INSTEAD OF THE TRANSFORM VALUES IN THE UNITY EDITOR
    float cardHeightFor_3_3_Cards = 1.426f;
    float cardWidthFor_3_3_Cards = 1.2f;
    float gapBetweenCardsFor_3_3_Cards = 0.05f;

    float gapBetweenCardsFor_4_4_Cards = 0.0375f;

    //values obtained from cards for 4x4 grid
    float cardHeightFor_4_4_Cards;
    float cardWidthFor_4_4_Cards;

    float bottomLeftXCoordinateFor_3_3_Cards;
    float bottomLeftYCoordinateFor_3_3_Cards;
    float XdistanceBetweenCardCentersFor_3_3_Cards;
    float YdistanceBetweenCardCentersFor_3_3_Cards;

    float bottomLeftXCoordinateFor_4_4_Cards;
    float bottomLeftYCoordinateFor_4_4_Cards;
    float XdistanceBetweenCardCentersFor_4_4_Cards;
    float YdistanceBetweenCardCentersFor_4_4_Cards;

    LevelControl levelControl;

    void Awake() {
        levelControl = GetComponent<LevelControl>();

        // The 4x4 card is three quarters of the 3x3 card, so 1.2 x 1.426 becomes 0.9 x 1.0695. It
        // must be set before CalculateValues, which reads these sizes.
        cardHeightFor_4_4_Cards = cardHeightFor_3_3_Cards * 3 / 4;
        cardWidthFor_4_4_Cards = cardWidthFor_3_3_Cards * 3 / 4;

        CalculateValues();
    }

    void CalculateValues() {
        // The bottom-left centre is one full step left of and below the middle card, which centres
        // the grid. With width 1.2 and gap 0.05, columns 0, 1 and 2 land at x = -1.25, 0 and 1.25.
        bottomLeftXCoordinateFor_3_3_Cards = -cardWidthFor_3_3_Cards - gapBetweenCardsFor_3_3_Cards;
        bottomLeftYCoordinateFor_3_3_Cards = -cardHeightFor_3_3_Cards - gapBetweenCardsFor_3_3_Cards;

        XdistanceBetweenCardCentersFor_3_3_Cards = cardWidthFor_3_3_Cards + gapBetweenCardsFor_3_3_Cards;
        YdistanceBetweenCardCentersFor_3_3_Cards = cardHeightFor_3_3_Cards + gapBetweenCardsFor_3_3_Cards;

        // With four cards the middle falls between the two inner cards, so the origin is 1.5 steps
        // out. A step of 0.9 + 0.0375 = 0.9375 puts columns 0 to 3 at x = -1.40625, -0.46875,
        // 0.46875 and 1.40625.
        bottomLeftXCoordinateFor_4_4_Cards = -1.5f * cardWidthFor_4_4_Cards - (1.5f * gapBetweenCardsFor_4_4_Cards);
        bottomLeftYCoordinateFor_4_4_Cards = -1.5f * cardHeightFor_4_4_Cards - 1.5f * gapBetweenCardsFor_4_4_Cards;

        XdistanceBetweenCardCentersFor_4_4_Cards = cardWidthFor_4_4_Cards + gapBetweenCardsFor_4_4_Cards;
        YdistanceBetweenCardCentersFor_4_4_Cards = cardHeightFor_4_4_Cards + gapBetweenCardsFor_4_4_Cards;
    }

    /// <summary>
    /// Row 0 is the bottom row and column 0 the left column, and each index adds one step up or
    /// right. Any grid other than 3x3 or 4x4 leaves the card at (0, 0, 0). Every card gets the same
    /// z of -0.5.
    /// </summary>
    public Vector3 GetCardPositionDependingOnRowAndColumn(int row, int column) {
        int rowsAmount = levelControl.logicData.rowWidth;
        int columnsAmount = levelControl.logicData.columnWidth;
        Vector3 cardPosition = new Vector3(0, 0, 0);
        if(rowsAmount == 3 && columnsAmount == 3) {
            cardPosition = new Vector3(bottomLeftXCoordinateFor_3_3_Cards + XdistanceBetweenCardCentersFor_3_3_Cards * column,
                                       bottomLeftYCoordinateFor_3_3_Cards + YdistanceBetweenCardCentersFor_3_3_Cards * row,
                                       -0.5f);
        }
        if(rowsAmount == 4 && columnsAmount == 4) {
            cardPosition = new Vector3(bottomLeftXCoordinateFor_4_4_Cards + XdistanceBetweenCardCentersFor_4_4_Cards * column,
                                       bottomLeftYCoordinateFor_4_4_Cards + YdistanceBetweenCardCentersFor_4_4_Cards * row,
                                       -0.5f);
        }
        return cardPosition;
    }

    /// <summary>
    /// Returns 0 when the grid is neither 3x3 nor 4x4. GetMoveYDistance does the same for the
    /// vertical step.
    /// </summary>
    public float GetMoveXDistance() {
        int rowsAmount = levelControl.logicData.rowWidth;
        int columnsAmount = levelControl.logicData.columnWidth;

        if(rowsAmount == 3 && columnsAmount == 3) {
            return XdistanceBetweenCardCentersFor_3_3_Cards;
        }
        if(rowsAmount == 4 && columnsAmount == 4) {
            return XdistanceBetweenCardCentersFor_4_4_Cards;
        }
        return 0f;
    }

    public float GetMoveYDistance() {
        int rowsAmount = levelControl.logicData.rowWidth;
        int columnsAmount = levelControl.logicData.columnWidth;

        if(rowsAmount == 3 && columnsAmount == 3) {
            return YdistanceBetweenCardCentersFor_3_3_Cards;
        }
        if(rowsAmount == 4 && columnsAmount == 4) {
            return YdistanceBetweenCardCentersFor_4_4_Cards;
        }
        return 0f;
    }
}
