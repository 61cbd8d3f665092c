/*
 * Appends each line, with a newline, to its text; passing show also makes the journal object
 * active.
 */
using UnityEngine;
using UnityEngine.UI;

public class LootJournal : MonoBehaviour
{
    public Text text;

    public void AddText(string line, bool show)
    {
        text.text += line + "\n";
        if (show)
            gameObject.SetActive(true);
    }
}
