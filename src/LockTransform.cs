using UnityEngine;

public class LockTransform : MonoBehaviour
{
    public bool lockScale;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Resets to unit scale every frame while lockScale is set, overriding any scale set
        // elsewhere.
        if (lockScale)
        {
            transform.localScale = Vector3.one;
        }
    }
}
