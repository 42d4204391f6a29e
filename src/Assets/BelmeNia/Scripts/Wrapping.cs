/*
 * Breaks the text of the TextMesh on this object into lines of at most a set number of characters.
 * Awake caches the TextMesh and MenuManager and copies the inspector limit. OnEnable scales that
 * limit by language ID and wraps at once, unless a TextController111 is attached, in which case it
 * does not wrap there. WrapText splits per character for language IDs 20 to 22 and per
 * space-separated word otherwise. It changes nothing while gameAndCharacterData is null.
 */
using UnityEngine;

public class Wrapping : MonoBehaviour
{
    #region Variables

    public int maxNumberOfSymbolsInALine;
    int maxNumberOfSymbols;
    private TextMesh thisTextMesh;

    MenuManager menuManager;

    #endregion Variables

    #region Unity methods
    private void Awake()
    {
        thisTextMesh = GetComponent<TextMesh>();
        menuManager = GameObject.Find("GameManager").GetComponent<MenuManager>();

        // Limit used unscaled when there is no game data.
        maxNumberOfSymbols = maxNumberOfSymbolsInALine;
    }

    private void OnEnable()
    {
        if(menuManager.gameAndCharacterData != null)
        {
            int languageID = menuManager.gameAndCharacterData.languageID;

            if (languageID == 19)       //korean
            {
                // Scaling always starts from the inspector value, so repeated enables do not
                // compound. A limit of 30 gives (int)18.75 = 18 here, and 15 for IDs 21 and 22.
                maxNumberOfSymbols = (int)(maxNumberOfSymbolsInALine / 1.6f);
            }
            else if (languageID == 18)
            {
                maxNumberOfSymbols = (int)(maxNumberOfSymbolsInALine / 1.2f);
            }
            else if (languageID == 20)  //japanese
            {
                maxNumberOfSymbols = (int)(maxNumberOfSymbolsInALine / 1.65f);
            }
            else if (languageID == 21)   //chinese simplified
            {
                maxNumberOfSymbols = (int)(maxNumberOfSymbolsInALine / 2f);
            }
            else if (languageID == 22)   //chinese traditional
            {
                maxNumberOfSymbols = (int)(maxNumberOfSymbolsInALine / 2f);
            }
            else
            {
                maxNumberOfSymbols = maxNumberOfSymbolsInALine;
            }
        }
        

        if (GetComponent<TextController111>() == null)
        {
            WrapText();
        }
    }
    #endregion Unity methods

    #region Main Methods

    public void WrapText()
    {
        // Looked up again so WrapText also works when Awake has not set menuManager.
        if(menuManager == null)
            menuManager = GameObject.Find("GameManager").GetComponent<MenuManager>();

        if (menuManager.gameAndCharacterData != null)
        {
            int languageId = menuManager.gameAndCharacterData.languageID;

            if (languageId == 20 || languageId == 21 || languageId == 22)
                WrapTextByIndividualCharacters();
            else
                WrapTextByWords();
        }
    }

    private void WrapTextByWords()
    {
        thisTextMesh = GetComponent<TextMesh>();

        if (thisTextMesh != null)
        {
            string[] words = thisTextMesh.text.Split(' ');

            string textToShow = string.Empty;
            string temporaryLine = string.Empty;
            foreach (string word in words)
            {
                // The test counts a leading space even for an empty line. With a limit of 10, "the
                // quick brown fox" becomes "the quick" and "brown fox". The literal two-character
                // token backslash-n forces a break and starts the next line. A word longer than
                // the limit still gets a line of its own, after an empty line if it comes first.
                if ((temporaryLine + " " + word).Length <= maxNumberOfSymbols && word != "\\n")
                {
                    if (temporaryLine == string.Empty)
                        temporaryLine = temporaryLine + word;
                    else
                        temporaryLine = temporaryLine + " " + word;
                }
                else
                {
                    textToShow = textToShow + temporaryLine + "\n";
                    temporaryLine = word;
                }

            }

            textToShow = textToShow + temporaryLine;

            thisTextMesh.text = textToShow;
        }
    }

    private void WrapTextByIndividualCharacters()
    {
        thisTextMesh = GetComponent<TextMesh>();

        if (thisTextMesh != null)
        {
            string[] words = new string[thisTextMesh.text.Length];

            for (int i = 0; i < thisTextMesh.text.Length; i++)
            {
                words[i] = System.Convert.ToString(thisTextMesh.text[i]);
            }

            string textToShow = string.Empty;
            string temporaryLine = string.Empty;

            foreach (string word in words)
            {
                // Each character counts as one symbol, so with a limit of 3, "abcdefg" becomes
                // "abc", "def" and "g".
                if ((temporaryLine + word).Length <= maxNumberOfSymbols && word != "\\n")
                {
                    temporaryLine = temporaryLine + word;
                }
                else
                {
                    textToShow = textToShow + temporaryLine + "\n";
                    temporaryLine = word;
                }
            }

            textToShow = textToShow + temporaryLine;

            thisTextMesh.text = textToShow;
        }
    }
    #endregion Main Methods
}
