/*
 * Runs a daily-reward screen with one chest per day of the streak read from
 * PlayerController.Data.daysInRow. showDailyRewardWindow lays out the chests, showing earlier days
 * as opened and later days as dimmed, then starts showWindowDelayed to scale the background and
 * chest window in. Only today's chest accepts a click, and canOpenChest gates it. openChest
 * animates the chest, credits its coin value through GameController, then shows the dialog on day
 * one or else calls hideChestsWindow. hideChestsWindow scales everything out, moves the object
 * aside and sets the next game state.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardViewController : MonoBehaviour {
    public GameObject[] chests;
    public Sprite[] openingSprites;
    public Sprite[] openedSprites;
    public ParticleSystem winChestParticle;
    public ParticleSystem highlightParticle;
    private Transform thisTransform;
    private Image[] chestImages;

    private int selectedChestID;

    public AudioSource openSound;
    public AudioSource winSound;
    public AudioSource loseSound;

    public GameObject chestWindow;
    public GameObject background;

    public RectTransform dialog;

    /// <summary>
    /// Index into openedSprites for each chest; the value 4 also marks a coin chest whose label
    /// shows the matching COIN_VALUES entry, and every entry here is 4.
    /// </summary>
    private int[] REWARDS = {
        4,
        4,
        4,
        4,
        4,
        4,
        4,
        4,
        4,
        4,
        4,
        4,
        4,
        4,
        4
    };

    /// <summary>
    /// Coins per chest, indexed by streak day minus one, so day 3 opens chest 2 and pays 500.
    /// </summary>
    private int[] COIN_VALUES = {
        100,
        300,
        500,
        700,
        900,
        1100,
        1300,
        1500,
        1700,
        1800,
        1900,
        2000,
        2100,
        2300,
        2500
    };

    private int coinId;

    /// <summary>
    /// Blocks a second open until showDailyRewardWindow sets it back to true.
    /// </summary>
    private bool canOpenChest = true;

    private Color dimColor = new Color(0.58823529411764705882352941176471f, 0.58823529411764705882352941176471f,
        0.58823529411764705882352941176471f);

    private Color normalColor = new Color(1, 1, 1);

    /// <summary>
    /// Hides the dialog at zero scale and caches each chest's Image, index for index with chests,
    /// so sprite swaps skip GetComponent.
    /// </summary>
    private void Awake() {
        thisTransform = transform;
        dialog.localScale = Vector2.zero;
        chestImages = new Image[chests.Length];
        for (int i = 0; i < chests.Length; i++) {
            chestImages[i] = chests[i].GetComponent<Image>();
        }
    }

    public void OnDialogClicked() {
        dialog.DOScale(0f, 0.2f);
        hideChestsWindow();
    }

    private void Start() {
        background.transform.localScale = new Vector3(0, 0, 0);
        chestWindow.transform.localScale = new Vector3(0, 0, 0);
    }

    private void refreshGraphics() {
        for (int i = 0; i < chests.Length; i++) {
            setChestColor(chests[i], normalColor);
        }
    }

    private void setAllClosed() {
        for (int i = 0; i < chestImages.Length; i++) {
            chestImages[i].sprite = openingSprites[0];
        }
    }

    /// <summary>
    /// Expects each chest to hold a Text as child 0 and an Image with a Text child as child 1; also
    /// resets scale to one, undoing the enlargement from an awarded open.
    /// </summary>
    private void setChestColor(GameObject chest, Color color) {
        chest.GetComponent<RectTransform>().localScale = Vector3.one;
        chest.GetComponent<Image>().color = color;
        chest.transform.GetChild(0).GetComponent<Text>().color = color;
        chest.transform.GetChild(1).GetComponent<Image>().color = color;
        chest.transform.GetChild(1).GetChild(0).GetComponent<Text>().color = color;
    }

    /// <summary>
    /// Assumes daysInRow is at least 1 and at least 15 chests exist. With daysInRow 3, chests 0 and
    /// 1 appear opened showing 100 and 300, the highlight sits on chest 2, and chests 3 to 14 are
    /// dimmed.
    /// </summary>
    public void showDailyRewardWindow() {
        canOpenChest = true;
        refreshGraphics();
        setAllClosed();
        StartCoroutine("showWindowDelayed");
        for (int i = 0; i < PlayerController.Data.daysInRow - 1; i++) {
            // With award false the coroutine sets the opened sprite at once, with no sound, coins
            // or waiting.
            StartCoroutine(openChest(i, false));
        }

        // worldPositionStays false keeps the particle's local offset, so it sits on today's chest.
        highlightParticle.transform.SetParent(chests[PlayerController.Data.daysInRow - 1].transform, false);
        for (int i = PlayerController.Data.daysInRow; i < 15; i++) {
            setChestColor(chests[i], dimColor);
        }
    }

    /// <summary>
    /// Places the object at the origin before scaling in; the highlight starts only once the window
    /// has fully grown.
    /// </summary>
    private IEnumerator showWindowDelayed() {
        yield return new WaitForSeconds(0.2f);
        thisTransform.position = new Vector3(0f, 0f, 0f);
        yield return new WaitForSeconds(0.05f);
        background.transform.DOScaleX(1f, 0.05f).SetEase(Ease.Linear);
        background.transform.DOScaleY(1f, 0.05f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.05f);
        chestWindow.transform
            .DOScaleX(1f, 0.3f)
            .SetEase(Ease.Linear);
        chestWindow.transform
            .DOScaleY(1f, 0.3f)
            .SetEase(Ease.Linear).OnComplete(() => {
                highlightParticle.Play();
                thisTransform.position = new Vector3(0f, 0f, 0f);
            });
    }

    public void hideChestsWindow() {
        GameController.Game.gameBarsController.BONUS_GAME = false;
        background.transform.DOScaleX(0f, 0.05f).SetEase(Ease.Linear);
        background.transform.DOScaleY(0f, 0.05f).SetEase(Ease.Linear);
        chestWindow.transform
            .DOScaleX(0f, 0.2f)
            .SetEase(Ease.Linear);
        chestWindow.transform
            .DOScaleY(0f, 0.2f)
            .SetEase(Ease.Linear).OnComplete(() => {
                // Parks the object aside once scaled out; showWindowDelayed moves it back to the
                // origin.
                thisTransform.position = new Vector3(-6.6667f, 0f, 0f);
                // A pending win sends play on to collecting it; otherwise the game goes idle.
                if (PlayerController.Data.currentWin > 0) {
                    GameController.changeGameState(GameState.SPINNING_FINISHED_TAKEWIN);
                } else {
                    GameController.changeGameState(GameState.IDLE);
                }
            });
    }


    private IEnumerator openChest(int chestID, bool award) {
        if (award) {
            chests[selectedChestID].transform.DOScale(1.4f, 0.4f).SetEase(Ease.OutElastic).OnComplete(() => {
            });
            openSound.Play();
            // Steps through openingSprites 1 and 2, 0.1 s apart, before the opened sprite.
            for (int i = 1; i < 3; i++) {
                yield return new WaitForSeconds(0.1f);
                chestImages[chestID].sprite = openingSprites[i];
            }

            yield return new WaitForSeconds(0.1f);
        }

        chestImages[chestID].sprite = openedSprites[REWARDS[chestID]];
        if (REWARDS[chestID] == 4) {
            chests[chestID].GetComponentInChildren<Text>().enabled = true;

            chests[chestID].GetComponentInChildren<Text>().text = COIN_VALUES[chestID] + string.Empty;
        }

        // getWinById credits the coins and always returns true, so every awarded open plays the
        // win particle at the chosen chest.
        if (award && getWinById(chestID)) {
            winChestParticle.transform.position = chests[selectedChestID].transform.position;
            winChestParticle.Play();
        }

        if (award) {
            // A 1.8 s pause in total lets the particle and sound play before the window changes.
            yield return new WaitForSeconds(1.3f);
            yield return new WaitForSeconds(0.5f);
            // On day one the dialog appears instead, and the window closes only when
            // OnDialogClicked runs.
            if (PlayerController.Data.daysInRow - 1 == 0) {
                dialog.DOScale(1f, 0.2f);
            } else {
                hideChestsWindow();
            }
        }
    }

    private IEnumerator closeChest(int chestID) {
        for (int i = 2; i >= 0; i--) {
            yield return new WaitForSeconds(0.08f);
            chests[chestID].GetComponentInChildren<Text>().enabled = false;
            chestImages[chestID].sprite = openingSprites[i];
        }
    }

    private void closeAllChests() {
        for (int i = 0; i < chests.Length; i++) {
            if (i == selectedChestID) {
                chests[selectedChestID].transform.DOScale(1f, 0.2f).SetEase(Ease.Linear);
            }

            StartCoroutine("closeChest", i);
        }
    }

    private bool getWinById(int chestID) {
        Debug.Log("Win: " + COIN_VALUES[chestID]);
        GameController.Game.rewardAddCoins(COIN_VALUES[chestID]);
        winSound.Play();
        return true;
    }

    private void openSelected(int chestID) {
        if (canOpenChest) {
            selectedChestID = chestID;
            canOpenChest = false;
            StartCoroutine(openChest(chestID, true));
        }
    }

    /// <summary>
    /// Clicks on any chest other than today's are ignored.
    /// </summary>
    public void chestSelected(int i) {
        if (i == PlayerController.Data.daysInRow - 1) {
            highlightParticle.Stop();
            openSelected(i);
        }
    }
}
