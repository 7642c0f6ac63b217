/*
 * Copies the attached UI Text into CenterManager.gameVersion on Start, but only when the text is
 * not empty.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class GetVersionGame : MonoBehaviour
{
    void Start()
    {
        if (this.GetComponent<Text>().text != string.Empty)
            CenterManager.gameVersion = this.GetComponent<Text>().text;
    }
}
