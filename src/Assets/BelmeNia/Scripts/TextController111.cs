/*
 * Fills this object's TextMesh with the translation for textCode in the player's chosen language,
 * then rewraps it if a Wrapping component is present. The text refreshes on Start and each time
 * the object is enabled.
 */
using UnityEngine;

public class TextController111 : MonoBehaviour
{
    #region Variables

    private TextMesh thisTextMesh;
    private TransltionData translationData;
    private GameAndCharacterData gameAndCharacterData;

    public int textCode;

    #endregion Variables

    #region Unity Methods

    void Awake()
    {
        translationData = GameObject.Find("GameManager").GetComponent<TransltionData>();
        thisTextMesh = GetComponent<TextMesh>();
    }

    private void Start()
    {
        gameAndCharacterData = GameObject.Find("GameManager").GetComponent<MenuManager>().gameAndCharacterData;
        // The first OnEnable runs before Start, while the data reference is still null and the
        // update is skipped, so the initial text is set here.
        ShowTranslatedText();
    }

    private void OnEnable()
    {
        ShowTranslatedText();
    }

    #endregion Unity Methods

    private void ShowTranslatedText()
    {
        if (gameAndCharacterData != null &&
            translationData != null &&
            translationData.translationsArray != null)
        {
            int languageId = gameAndCharacterData.languageID;

            // The table is indexed by text code first and language ID second; both must be in
            // range.
            string textToDisplay = translationData.translationsArray[textCode, languageId];

            thisTextMesh.text = textToDisplay;
        }

        // Wrapping runs even when the text was not updated.
        if (GetComponent<Wrapping>() != null)
            GetComponent<Wrapping>().WrapText();
    }
}
