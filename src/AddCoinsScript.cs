/*
 * Writes a coin amount into this object's Text, either after a prefix or alone after showing the
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddCoinsScript : MonoBehaviour
{
    public void OnAddCoins(int coins, string prefix)
    {
        GetComponent<Text>().text = prefix + coins;
    }

    public void OnShowCoinsText(int coins)
    {
        gameObject.SetActive(true);
        GetComponent<Text>().text = coins.ToString();
    }
}
