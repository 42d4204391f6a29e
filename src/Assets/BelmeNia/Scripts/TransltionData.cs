/*
 * Parses the Translations/Translations text resource in Awake into a grid indexed by row number
 * and column. GetIDBasedOnThisName looks a row up by the text in its column 8. translationsArray
 * stays null until Awake has run.
 */
using System;
using UnityEngine;

public class TransltionData : MonoBehaviour
{
    #region Variables

    public string[,] translationsArray;
    #endregion Variables

    #region Unity Methods
    private void Awake()
    {
        TextAsset myStringText = Resources.Load<TextAsset>("Translations/Translations"); //path ends in /translations
        string myStringDataTranslations = myStringText.ToString();
        string[] splitData = myStringDataTranslations.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);

        // Each line is cells joined by "##". The first cell is the row number and cell k goes to
        // column k + 7, so "105##Hi##Hallo" puts Hi at [105, 8] and Hallo at [105, 9]. Only rows
        // 101 to 1998 are kept, and a 23rd text cell would index past column 29.
        translationsArray = new string[1999, 30];

        foreach (string row in splitData)
        {
            if (row != null && row != string.Empty && row.Length > 3)
            {
                string[] splittedRow = row.Split(new string[] { "##" }, StringSplitOptions.None);

                int rowNumber;
                // An unparsable number leaves 0, so the range test skips the line.
                int.TryParse(splittedRow[0], out rowNumber);

                int columnNumber = 0;
                if (rowNumber > 100 && rowNumber < 1999)
                {
                    foreach (string cell in splittedRow)
                    {
                        if (columnNumber > 0)
                        {
                            int newColumnNumber = columnNumber + 7;
                            translationsArray[rowNumber, newColumnNumber] = cell.Replace("\\n", "\n");
                        }

                        columnNumber++;
                    }
                }
            }
        }
    }
    #endregion Unity Methods

    public int GetIDBasedOnThisName(string name)
    {
        // Returned when nothing matches. The loop does not stop early, so the last matching row
        // wins.
        int id = 1160;

        for (int i = 0; i < 1999; i++)
        {
            if (translationsArray[i, 8] == name)
            {
                id = i;
            }
        }
        return id;
    }
}
