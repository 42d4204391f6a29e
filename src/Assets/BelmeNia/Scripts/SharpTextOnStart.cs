/*
 * Sizes a TextMesh so its glyphs are rasterized at roughly screen pixel density while it keeps a
 * world height near sizeInUnits. Awake caches the MenuManager on the GameManager object. OnEnable,
 * which Unity calls after Awake, then runs ChangeValues, and the attribute makes this happen in
 * the editor too. ChangeValues first shrinks the target size for some language IDs, then turns it
 * into a font size and a matching inverse character size.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SharpTextOnStart : MonoBehaviour    //Attach this script below to a text mesh
{
    #region Variables

    public float sizeInUnits;

    public TextMesh textMesh;
    MenuManager menuManager;
    float sharpness;
    private float smoothCoef = 15f;
    public bool buttonChangeEditorValues;
    #endregion Variables

    #region Unity Methods

    void Awake()
    {
        menuManager = GameObject.Find( "GameManager" ).GetComponent<MenuManager>();
    }

    void Update()
    {

    }
    #endregion Unity Methods

    #region Sharp Text Methods

    private void OnEnable()
    {
        bool changeOntInEditor = false;
        if(!changeOntInEditor)
            ChangeValues();
    }

    private void ChangeValues()
    {
        // Stays at sizeInUnits when there is no game data or the language ID is not one of 18 to
        // 22. For example, sizeInUnits 3 under ID 20 with PixelUniCode becomes 1.5.
        float fontSizeToChange = sizeInUnits;

        if (menuManager.gameAndCharacterData != null)
        {
            if (menuManager.gameAndCharacterData.languageID == 19)            //korea
            {
                if (textMesh.font == menuManager.PixelUniCode)
                {
                    fontSizeToChange = sizeInUnits / 1.6f;
                }
            }
            else if (menuManager.gameAndCharacterData.languageID == 18)
            {
                if (textMesh.font == menuManager.PixelUniCode)
                {
                    fontSizeToChange = sizeInUnits / 1.6f;
                }
            }
            else if (menuManager.gameAndCharacterData.languageID == 21)       //chinese simplified
            {
                if (textMesh.font == menuManager.PixelUniCode)
                {
                    fontSizeToChange = sizeInUnits / 1.4f;
                }
            }
            else if (menuManager.gameAndCharacterData.languageID == 22)     //chinese traditional
            {
                if (textMesh.font == menuManager.PixelUniCode)
                {
                    fontSizeToChange = sizeInUnits / 1.4f;
                }
            }
            else if (menuManager.gameAndCharacterData.languageID == 20)      //japanese
            {
                if (textMesh.font == menuManager.PixelUniCode)
                {
                    fontSizeToChange = sizeInUnits / 2f;
                }
                else
                {
                    fontSizeToChange = sizeInUnits / 1.2f;
                }
            }

        }

        // Pixels per unit divided by smoothCoef. At height 1080 and orthographic size 5, sharpness
        // is 1080 / 75 = 14.4, so sizeInUnits 2 gives fontSize 29 and characterSize about 0.069,
        // whose product stays near 2.
        sharpness = Screen.height / (smoothCoef*  Camera.main.orthographicSize);
        textMesh.fontSize = Mathf.RoundToInt( sharpness * fontSizeToChange );

        float charSizeToChange = 1 / sharpness;

        // An orthographic size of 0 makes sharpness infinite and this value zero, so characterSize
        // is then left unchanged.
        if(charSizeToChange  > 0  && charSizeToChange  < 1000)
            textMesh.characterSize = charSizeToChange;
        else
            Debug.Log("ERROR: wrong text size");
    }

    #endregion Sharp Text Methods
}
