/*
 * Connects the shop panel to the game. Each enable hides the remove-ads button once the purchase
 * flag is set, refreshes messages when a coins panel exists, and shows the sprite for
 * CenterManager.wordMode. Buy buttons forward to GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class videoFr
{
    public Text timerPanel;
    public GameObject coinsPanel;
}

public class ShopManager : MonoBehaviour
{
    public videoFr videoFreePanel;
    public GameObject[] lockedPanel;
    public GameObject removeAds;
    public Image characterShop;
    public Sprite[] characterSprite;

    private bool revAds;

    public void OnEnable()
    {
        // 561 is the value onMarketPurchase writes. revAds keeps this from running again.
        if (!revAds && CenterManager.purchaseItems.removeAds == 561)
        {
            removeAds.SetActive(false);
            revAds = true;
        }
        if (videoFreePanel.coinsPanel)
        {
            GameManager._gManager.MessageSetup();
        }
        if (characterShop)
        {
            characterShop.sprite = characterSprite[CenterManager.wordMode];
        }
    }

    public void PurchaseCoins(int id)
    {
        GameManager._gManager.PurchaseCoins(id);
    }

    public void ClickFreeCoins(int id)
    {
        GameManager._gManager.ClickFreeCoins(id);
    }

}
