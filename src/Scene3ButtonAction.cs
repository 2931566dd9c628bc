/*
 * Handles the game-over screen: buttons restart or return home with full lives, play a movie for
 * one life, or open a download dialog whose three entries start an Android download and restore
 * full lives. updateGamePage brings play back by hiding the lost marker, redrawing hearts through
 * GameAction.hpShow, closing the dialog and swapping the game-over canvas for the game canvas. It
 * shares GameAction.hp and GetProblem.saveDic as static state with the other scripts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Scene3ButtonAction : MonoBehaviour
{
    private Button    aBlood;
    private Button    allBlood;
    private bool      playerType=false;
    private GameObject downLoadObj;
    private Button    down1;
    private Button    down2;
    private Button    down3;
    private Button    downLoadClose;
    private Button    returnIndexButton;

    private float     newTime=0;
    private GameObject gameCanvas;
    private GameObject gameOverScene;
    private GameAction gameActionScript;
    private CanvasGroup selectLostGhost;
    private Scene2ButtonAction sceneButtonAction;
    void Start()
    {
        gameOverScene = GameObject.Find("CanvasGameOver");
        gameCanvas = GameObject.Find("Canvas");
        selectLostGhost = gameCanvas.transform.FindChild("backImage/gameShow/selectLostGhost").GetComponent<CanvasGroup>();
        gameActionScript = GameObject.Find("GameAction").GetComponent<GameAction>();
        aBlood = GameObject.Find("aBlood").GetComponent<Button>();
        allBlood = GameObject.Find("allBlood").GetComponent<Button>();
        downLoadObj = GameObject.Find("downLoad");
        sceneButtonAction = GameObject.Find("buttonAction").GetComponent<Scene2ButtonAction>();

        returnIndexButton = GameObject.Find("returnIndexButton").GetComponent<Button>();

        // The home button reuses the menu script's handler, which also resets lives and the
        // question list.
        returnIndexButton.onClick.AddListener(()=>{sceneButtonAction.returnIndexOnClick(); });


        downLoadClose = downLoadObj.transform.FindChild("colse").GetComponent<Button>();
        downLoadClose.onClick.AddListener(() => { downBoxClose(); });

        aBlood.onClick.AddListener(() => { onClickABlood(); });
        allBlood.onClick.AddListener(() => { onClickAllBlood(); });
        down1 = downLoadObj.transform.FindChild("1down").GetComponent<Button>();
        down1.onClick.AddListener(() => { downLoad1(); });
        // Each entry's first child button triggers the same download as the entry itself.
        down1.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => { downLoad1(); });

        down2 = downLoadObj.transform.FindChild("2down").GetComponent<Button>();
        down2.onClick.AddListener(() => { downLoad2(); });
        down2.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => { downLoad2(); });

        down3 = downLoadObj.transform.FindChild("3down").GetComponent<Button>();
        down3.onClick.AddListener(() => { downLoad3(); });
        down3.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => { downLoad3(); });

        // GameObject.Find skips inactive objects, so the dialog is found first and hidden only
        // after its children are wired.
        downLoadObj.SetActive(false);
    }

    public void returnGameOnClick()
    {
        GameAction.hp = config.maxHp;
        GetProblem.saveDic = new System.Collections.Generic.List<int>();
        Application.LoadLevel(config.gameLevelLoad);
    }

    public void returnIndexOnClick()
    {
        GameAction.hp = config.maxHp;
        GetProblem.saveDic = new System.Collections.Generic.List<int>();
        Application.LoadLevel(config.gameStart);
    }

    public void onClickABlood()
    {
        playerType = true;
        // The start time is kept so playMp4 can tell how long the movie ran.
        newTime = Time.realtimeSinceStartup;
        // Unity pauses while a full-screen movie plays, so the coroutine only runs on after
        // playback.
        Handheld.PlayFullScreenMovie("e.avi", Color.black, FullScreenMovieControlMode.Hidden);
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        StartCoroutine(playMp4());
    }
    IEnumerator playMp4() {
        yield return new WaitForSeconds(0.3f);
        // realtimeSinceStartup keeps counting during playback, so this checks for more than 12 s;
        // e.g. a 15 s gap grants one life, while a 5 s gap grants nothing and only restores
        // portrait.
        if (Time.realtimeSinceStartup-newTime>12)
        {
            GameAction.hp = config.oneHp;
            gameOverScene.SetActive(false);
            gameCanvas.SetActive(true);
            updateGamePage();
        }
        Screen.orientation = ScreenOrientation.Portrait;
    }
    public void onClickAllBlood() {
        downLoadObj.SetActive(true);
    }

    public void downLoad1()
    {
        DownloadInc.DownloadJava("https://download.partner-app.example/partner-app-v2.2.0.apk", "示例应用", string.Empty);
        downLoadLast();
    }

    public void downLoad2()
    {
        DownloadInc.DownloadJava("https://download.partner-app.example/partner-app-v2.2.0.apk", "示例应用", string.Empty);
        downLoadLast();
    }

    public void downLoad3()
    {
        DownloadInc.DownloadJava("https://download.partner-app.example/partner-app-v2.2.0.apk", "示例应用", string.Empty);
        downLoadLast();
    }

    public void downBoxClose()
    {
        downLoadObj.SetActive(false);
    }

    /// <summary>
    /// 统一继续的动作
    /// </summary>
    private void downLoadLast() {
        // Every download entry ends here, refilling lives to config.maxHp before play resumes.
        GameAction.hp = config.maxHp;
        updateGamePage();
    }
    /// <summary>
    /// 更新游戏界面
    /// </summary>
    private void updateGamePage() {
        // Clearing the lost marker's alpha keeps the last wrong pick from showing on return.
        selectLostGhost.alpha = 0;
        gameActionScript.hpShow();
        downBoxClose();
        gameOverScene.SetActive(false);
        gameCanvas.SetActive(true);
    }


    public void returnIndexPage()
    {
        // Unlike returnIndexOnClick, this loads the start scene without resetting hp or the
        // question list.
        Application.LoadLevel(config.gameStart);
    }
}
