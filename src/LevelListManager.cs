/*
 * Runs the level-select grid. Start creates one button per grid cell. Each time the slider's
 * whole-number value changes, GetLastListLevel relabels those same buttons as another page of
 * levels. That refresh sets the character image, toggles the coming-soon overlay, highlights the
 * reached level and locks every button past it. NextPage flags the change as a button press so the
 * page sound plays.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelListManager : MonoBehaviour
{
    public Vector2 gridList;
    public GameObject levelButtonPrefab;
    public Sprite levelUnlockImage;
    public Sprite levelLockedImage;
    public Transform mainParent;
    public Image characterImage;
    public Sprite characterImageNull;
    public GameObject comingsoonImage;

    /// <summary>
    /// Awake overwrites this with CenterManager.GameStore.levelNumber.
    /// </summary>
    public int unlockLevels = 10;
    public int lockLevelID = 200;

    GameObject[] levelButtonList;

    public Slider sliderManager;
    int lastValue;

    private bool byTouch;

    private void Awake()
    {
        unlockLevels = CenterManager.GameStore.levelNumber;
        CenterManager.lockLevelID = lockLevelID;
    }

    private void Start()
    {
        int levelCount = -1;

        // There is one button per cell. levelCount starts at -1 and is incremented before use, so
        // buttons are indexed 0..n-1 row by row.
        levelButtonList = new GameObject[(int)gridList.x * (int)gridList.y];

        for (int x = 0; x < (int)gridList.x; x++)
        {

            for (int y = 0; y < (int)gridList.y; y++)
            {

                levelCount++;

                ///New Spawn Object on our Sprite
                levelButtonList[levelCount] = Instantiate(levelButtonPrefab);
                SetChild sChild = levelButtonList[levelCount].GetComponent<SetChild>();
                UnlockLevel(sChild, levelCount, true);
                sChild.id = levelCount + 1;
                sChild.SetText((levelCount + 1).ToString(), false);

                levelButtonList[levelCount].GetComponent<RectTransform>().SetParent(mainParent);
                levelButtonList[levelCount].transform.localScale = Vector3.one;
                levelButtonList[levelCount].transform.localEulerAngles = Vector3.zero;


                // x is the row and y the column, with 130-unit spacing. A 5x5 grid spans -260..260
                // horizontally and 220..-300 vertically.
                levelButtonList[levelCount].GetComponent<RectTransform>().anchoredPosition = new Vector3(-260 + y * 130, 220 - x * 130, 0);

                levelButtonList[levelCount].SetActive(true);

            }

        }

        GetLastListLevel(0);

    }

    public void OnEnable()
    {
        // Opens on the page that holds the reached level. The small subtraction keeps exact
        // multiples on the earlier page: 30 gives 1.17, which is page 1, but 25 gives 0.96, which
        // is page 0.
        sliderManager.value = (int)(unlockLevels / 25f - 1f / unlockLevels);

        // On first activation OnEnable runs before Start, so no buttons exist yet. Start draws
        // page 0, and the next SliderUpdate picks up the slider value set here.
        if (levelButtonList != null)
        {
            GetLastListLevel(lastValue);
        }
    }

    /// <summary>
    /// id indexes levelButtonList. sChild only supplies the number text, which is hidden on locked
    /// buttons.
    /// </summary>
    public void UnlockLevel(SetChild sChild, int id, bool act)
    {
        if (!act)
        {
            levelButtonList[id].GetComponent<Image>().sprite = levelLockedImage;
        }
        else
        {
            levelButtonList[id].GetComponent<Image>().sprite = levelUnlockImage;
        }
        sChild.wordText.gameObject.SetActive(act);
        levelButtonList[id].GetComponent<Button>().interactable = act;
    }

    private void Update()
    {
        SliderUpdate();
    }

    public void SliderUpdate()
    {
        int currentID = (int)sliderManager.value;

        // Refreshes only when the integer page changes, not on every fractional move of the
        // slider.
        if (currentID != lastValue)
        {
            lastValue = currentID;
            GetLastListLevel(lastValue);
        }
    }

    public void GetLastListLevel(int levelPage)
    {
        int levelCount = levelButtonList.Length;
        // Each character covers two pages, so pages 2 and 3 both use characterLevelList[1].
        int legendID = levelPage / 2;

        if (legendID < GameManager._gManager.characterLevelList.Length)
        {
            characterImage.sprite = GameManager._gManager.characterLevelList[legendID];
        }
        else
        {
            characterImage.sprite = characterImageNull;
        }

        if (levelPage * 25 >= lockLevelID)
        {
            comingsoonImage.SetActive(true);
        }
        else
        {
            comingsoonImage.SetActive(false);
            if (byTouch)
                GameManager._gManager.PlayingSounds(GameManager._gManager.mSFXManager.sliderPanel);
        }

        Debug.Log((legendID + 1) * 50 + " , " + unlockLevels);

        for (int i = 0; i < levelCount; i++)
        {
            SetChild setChildClass = levelButtonList[i].GetComponent<SetChild>();
            // Labels continue across pages: with 25 buttons, page 2 shows levels 51 to 75.
            int levelUpdate = levelPage * levelCount + i + 1;
            setChildClass.id = levelUpdate;
            setChildClass.SetText(levelUpdate.ToString(), false);
            if (levelUpdate == unlockLevels)
            {
                if (levelPage * 25 < lockLevelID)
                {
                    Debug.LogWarning(unlockLevels + " , " + levelUpdate);
                    levelButtonList[i].GetComponent<Animator>().enabled = true;
                    setChildClass.select.SetActive(true);
                    setChildClass.gameObject.GetComponent<Button>().targetGraphic = setChildClass.select.GetComponent<Image>();
                    UnlockLevel(setChildClass, i, true);
                    // The boss marker goes on the 25th button when the current level ends a
                    // character's pair of pages. Example: unlockLevels 100 on page 3, where
                    // legendID is 1 and (1+1)*50 is 100.
                    if (i == 24 && (legendID + 1) * 50 == unlockLevels)
                    {
                        setChildClass.bossfight.SetActive(true);
                        setChildClass.bossfightImage.sprite = characterImage.sprite;
                    }
                }
            }
            else
            {
                // All other buttons lose the highlight animation, get unit scale back and use
                // their own Image as the press target.
                levelButtonList[i].GetComponent<Animator>().enabled = false;
                levelButtonList[i].transform.localScale = Vector3.one;
                setChildClass.gameObject.GetComponent<Button>().targetGraphic = setChildClass.gameObject.GetComponent<Image>();
                setChildClass.select.SetActive(false);
                if (i == 24)
                {
                    setChildClass.bossfight.SetActive(false);
                }
            }
            // This runs after the highlight branch, so it sets the final lock state. Levels up to
            // the reached one are unlocked unless the page is at or past lockLevelID.
            if (levelUpdate <= unlockLevels)
            {
                UnlockLevel(setChildClass, i, true);
                if (levelPage * 25 >= lockLevelID)
                {
                    UnlockLevel(setChildClass, i, false);
                }
            }
            else
            {
                UnlockLevel(setChildClass, i, false);
            }
        }
        // Cleared so that later slider drags refresh without sound until NextPage sets it again.
        byTouch = false;
    }

    /// <summary>
    /// id is added to the slider value, for example +1 or -1 for one page. Update then notices the
    /// new page.
    /// </summary>
    public void NextPage(int id)
    {
        byTouch = true;
        sliderManager.value += id;
    }

}
