/*
 * Enabling a panel makes it the current escape target, replacing any earlier panel in the shared
 * statics.
 */
using UnityEngine;

public class EscapeSupport : MonoBehaviour
{
    public int escapeID;
    public GameObject escapeShow;

    public static EscapeSupport _esSupport;
    public static int currentID = 0;

    private void OnEnable()
    {
        _esSupport = this;
        currentID = escapeID;
    }
}
