/*
 * Turns single-finger swipes into menu navigation and battle moves. Update tracks the first touch.
 * Began records the start point. Moved updates the displacement and flags a swipe once it passes
 * the length threshold. Ended marks the gesture ready only if it started in the middle vertical
 * band. In the same frame the displacement is classified by DetermineSwipeDirection and passed to
 * SendSignalsToMethods, which acts on the MenuManager's active screen. MenuManager and
 * LevelControl must sit on the same GameObject as this component.
 */
using UnityEngine;

public class SwipeControl : MonoBehaviour
{
    #region Variables

    public Vector2 startPos;                       //Start position of the touch
    public Vector2 directionVector;                //Final position minus starting position gets stored in this variable 
    public GameObject debugText;

    /// <summary>
    /// Set on touch end and cleared once the direction is dispatched, so each gesture is handled at
    /// most once.
    /// </summary>
    public bool directionVectorChosen;
    /// <summary>
    /// Set once movement passes the threshold and cleared on touch end; nothing in this class reads
    /// it.
    /// </summary>
    public bool swipeIsInProcess;
    MenuManager menuManager;
    LevelControl levelControl;

    LevelControl.Direction swipeDirection;
    #endregion Variables

    #region Unity Methods
    private void Awake()
    {
        menuManager = GetComponent<MenuManager>();
        levelControl = GetComponent<LevelControl>();
    }

    void Start()
    {
        swipeDirection = LevelControl.Direction.NULL;
        swipeIsInProcess = false;
    }

    void Update()
    {
        #region Access iOS touch impositions
        // Only the first touch is considered; other fingers are ignored.
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);                                //parse touch value on the screen
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    startPos = touch.position;                              //store the position of the starting touch point
                    directionVectorChosen = false;
                    break;

                case TouchPhase.Moved:
                    directionVector = touch.position - startPos;            //subtract the initial touch position from the current touch position
                    // Length is measured as a fraction of screen width: on a 1080-pixel-wide
                    // screen a drag must exceed 0.09 × 1080 = 97.2 pixels.
                    if ((directionVector.magnitude / Screen.width) > 0.09f)
                    {
                        swipeIsInProcess = true;
                    }
                    break;

                case TouchPhase.Ended:

                    swipeIsInProcess = false;

                    // Gestures starting in the top or bottom 10% of the screen are dropped; with a
                    // 1920-pixel height the start y must lie between 192 and 1728.
                    if (startPos.y > (Screen.height * 0.1f) && startPos.y < (Screen.height * 0.9f))
                        directionVectorChosen = true;                      //allow function further processing
                    break;
            }
        }
        #endregion Access iOS touch impositions

        #region Main Method

        if (directionVectorChosen)                                          //boolean to prevent X from being called on every touch frame
        {
            swipeDirection = DetermineSwipeDirection(directionVector);

            SendSignalsToMethods(swipeDirection);

            directionVectorChosen = false;                                 //reset boolean
            // Zeroing the vector means a later tap with no Moved phase classifies as NULL instead
            // of repeating this swipe.
            directionVector = new Vector2(0, 0);                           //reset final touch position vector2
        }

        #endregion Main Method
    }
    #endregion Unity Methods

    #region Swipe Control

    /// <summary>
    /// parameter directionVector2 is endPos - startPosition
    /// </summary>
    private LevelControl.Direction DetermineSwipeDirection(Vector2 directionVector2)  //determine in which direction is the player swiping
    {
        // Uses the same 0.09-of-width threshold as Update, so short drags become NULL.
        if ((directionVector2.magnitude / Screen.width) < 0.09f)
            return LevelControl.Direction.NULL;

        // The dominant axis decides. When |x| equals |y|, for example (100, 100), none of the four
        // checks match and NULL is returned.
        if ((Mathf.Abs(directionVector2.x) > Mathf.Abs(directionVector2.y)) && directionVector2.x > 0)
            return LevelControl.Direction.RIGHT;

        if ((Mathf.Abs(directionVector2.x) > Mathf.Abs(directionVector2.y)) && directionVector2.x < 0)
            return LevelControl.Direction.LEFT;

        if ((Mathf.Abs(directionVector2.x) < Mathf.Abs(directionVector2.y)) && directionVector2.y > 0)
            return LevelControl.Direction.UP;

        if ((Mathf.Abs(directionVector2.x) < Mathf.Abs(directionVector2.y)) && directionVector2.y < 0)
            return LevelControl.Direction.DOWN;

        return LevelControl.Direction.NULL;
    }

    private void SendSignalsToMethods(LevelControl.Direction swipeDirection)
    {
        // The active screen object is compared against each known screen; screens not matched here
        // ignore swipes.
        if (menuManager.activeScreen == menuManager.characterScreen)
        {
            // A right swipe presses the left button and a left swipe presses the right one.
            if (swipeDirection == LevelControl.Direction.RIGHT)  //left
            {
                menuManager.CharacterMenuLeftButtonClick();
            }
            else if (swipeDirection == LevelControl.Direction.LEFT)     //right
            {
                menuManager.CharacterMenuRightButtonClick();
            }
        }
        else if (menuManager.activeScreen == menuManager.battleScreen)
        {
            // Battle swipes are ignored while any overlay panel is open, during the tutorial, or
            // while the game state is NULL. Otherwise they are fed to the keyboard input handler.
            if (menuManager.quitLevelPanel.activeSelf == false &&
           menuManager.cardInfoPanel.activeSelf == false &&
           menuManager.battlePowerInfoPanel.activeSelf == false &&
           menuManager.gameOverPanel.activeSelf == false &&
           swipeDirection != LevelControl.Direction.NULL &&
           levelControl.gameState != LevelControl.GameState.TUTORIAL &&
           levelControl.gameState != LevelControl.GameState.NULL)
            {
                levelControl.ProcessKeyboardInput(swipeDirection);
            }
        }
        else if (menuManager.activeScreen == menuManager.selectDungeonScreen)
        {
            // On the first dungeon screen only a left swipe does anything, opening the second
            // screen; a right swipe there comes back.
            if (swipeDirection == LevelControl.Direction.RIGHT) //main
            {
            }
            else if (swipeDirection == LevelControl.Direction.LEFT) //second dungeon            
            {
                menuManager.SwitchScreenToThis(menuManager.selectDungeonScreen2);
            }
        }
        else if (menuManager.activeScreen == menuManager.selectDungeonScreen2)
        {
            if (swipeDirection == LevelControl.Direction.RIGHT) //main dungeons
            {
                menuManager.SwitchScreenToThis(menuManager.selectDungeonScreen);
            }
        }
    }

    #endregion Swipe Control
}
