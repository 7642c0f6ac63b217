/*
 * Whenever updateText is ticked, even in edit mode, writes OSBPersianType.Text(text) into the
 * attached UI Text once and clears the flag.
 */
using UnityEngine;
using UnityPersian;

[ExecuteInEditMode]
public class PersianTextRealTime : MonoBehaviour
{
    public bool updateText;
    public string text;

    private void Update()
    {
        if (updateText)
        {
            updateText = false;
            this.GetComponent<UnityEngine.UI.Text>().text = OSBPersianType.Text(text);
        }
    }
}
