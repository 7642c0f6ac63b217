/*
 * Component used by both level buttons and word buttons. It keeps the button's id and texts and
 * hands typing to GameManager.StartType. When StartType accepts, the button marks itself active
 * and greys its Image. LoadLevelInList opens the level numbered by id.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityPersian;

public class SetChild : MonoBehaviour
{

    public int id;
    public Text wordText;
    public GameObject select;
    public GameObject bossfight;
    public Image bossfightImage;
    public string mainText;
    public bool markWord;
    public bool typeIsActive;
    public SetChild isTypeKey;
    public bool isTrueWords;
    public bool typeToRight;
    public SetChild keyConnect;

    /// <summary>
    /// With force set, the shaped text is also stored in mainText, which the SetType methods
    /// compare and pass to StartType.
    /// </summary>
    public void SetText(string str, bool force)
    {
        wordText.text = OSBPersianType.Text(str);
        if (force)
        {
            mainText = OSBPersianType.Text(str);
        }
    }

    public void SetType()
    {
        // typeIsActive stops the same button from starting typing twice.
        if (typeIsActive) return;

        // typeToRight is a one-shot request. The first unmarked main word button with matching
        // mainText becomes selectNextWordID, then the flag is cleared.
        if (typeToRight)
        {
            for (int i = 0; i < GameManager._gManager.mainWordButtonClass.Length; i++)
            {
                if (!GameManager._gManager.mainWordButtonClass[i].wordButtonTrans.GetComponent<SetChild>().markWord)
                {
                    string mWord = GameManager._gManager.mainWordButtonClass[i].wordButtonTrans.GetComponent<SetChild>().mainText;
                    if (mainText == mWord && !typeIsActive)
                    {
                        GameManager._gManager.selectNextWordID = GameManager._gManager.mainWordButtonClass[i].wordButtonTrans.GetComponent<SetChild>().id;
                        break;
                    }
                }
            }
            typeToRight = false;
        }
        if (GameManager._gManager.StartType(this, OSBPersianType.Text(mainText), false))
        {
            typeIsActive = true;
            // Grey at 100/255, about 0.39 per channel, shows the button is in use.
            GetComponent<Image>().color = new Color(100 / 255f, 100 / 255f, 100 / 255f);
        }

    }

    public void SetTypeStart(int id)
    {
        if (typeIsActive) return;

        // Unlike SetType, this checks only the button at index id of getWordButtonClass.
        if (!GameManager._gManager.getWordButtonClass[id].wordButtonTrans.GetComponent<SetChild>().markWord)
        {
            string mWord = GameManager._gManager.getWordButtonClass[id].wordButtonTrans.GetComponent<SetChild>().mainText;
            if (mainText == mWord && !typeIsActive)
            {
                GameManager._gManager.selectNextWordID = GameManager._gManager.getWordButtonClass[id].wordButtonTrans.GetComponent<SetChild>().id;
            }
        }


        if (GameManager._gManager.StartType(this, OSBPersianType.Text(mainText), true))
        {
            typeIsActive = true;
            GetComponent<Image>().color = new Color(100 / 255f, 100 / 255f, 100 / 255f);
        }
    }

    public void SetTypeFind()
    {
        if (typeIsActive) return;

        if (GameManager._gManager.StartType(this, OSBPersianType.Text(mainText), true))
        {
            typeIsActive = true;
            // Also stores the keyConnect that GameManager holds when typing starts.
            keyConnect = GameManager._gManager.keyConnect;
            GetComponent<Image>().color = new Color(100 / 255f, 100 / 255f, 100 / 255f);
        }
    }

    public void LoadLevelInList()
    {
        // id is the 1-based level number that LevelListManager writes into each button.
        GameManager._gManager.LoadLevelByID(id);
        GameManager._gManager.NextLevelMenu();
    }

}
