/*
 * Runs one quiz round at a time. getProblem draws an unused question from the GetProblem bank,
 * loads its clip and writes the shuffled options onto the answer texts, whose gameInfo components
 * later call win or lost. A win plays the animation and effect, shows the next-level and replay
 * buttons and starts the clip a second later. A loss costs one of the static hp and, at zero,
 * swaps the game canvas for the game-over canvas. newxLevelOnClick resets the round and draws
 * again, and any sound plays only when its PlayerPrefs flag equals 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameAction : MonoBehaviour
{
    public Text           questionsText;  //标题
    public Text[]         answetTextArray;
    private int           problemCount;         //题库总数
    public int            randomRange;     //随机数
    public saveMusicAll   musicAll;
    public AudioSource    musicSourc;
    public AudioSource    audioSourc;
    public float          musicSourcVolume;

    public bool           winType=false;
    public GameObject     nextLevel;
    public GameObject     restartMusicPlay;
    public GameObject     selectGhostObj;
    /// <summary>
    /// Static, so lives carry over scene reloads; the menu and game-over buttons set it back to
    /// config.maxHp before reloading.
    /// </summary>
    public static int     hp = config.maxHp;
    private int           lifeCount;
    public List<GameObject> lifeArray = new List<GameObject>();
    

    public Sprite         winSprite;
    public Sprite         lostSprite;
    public Sprite         ordinarySprite;

    private List<int>     answerSlots=new List<int>();
    private List<int>     freeSlots=new List<int>();

    private Image         bigGhost;
    private Animator      actAnimator;
    
    public AudioClip      kaca;
    public AudioClip      dudu;
    private GameObject    gameCanvas;
    private GameObject    gameOverScene;
    private bool          musicPlayType;

    

    void Start()
    {
        gameCanvas = GameObject.Find("Canvas");
        gameOverScene = GameObject.Find("CanvasGameOver");
        gameOverScene.SetActive(false);

        actAnimator = GameObject.Find("Animation").GetComponent<Animator>();
        actAnimator.enabled = false;

        bigGhost = GameObject.Find("bigGhost").GetComponent<Image>();
        // lifeCount comes from the inspector list, so hpShow can hide every heart before showing
        // the first hp of them.
        lifeCount = lifeArray.Count;
        hpShow();

        getProblem();

        nextLevel.SetActive(false);
        restartMusicPlay.SetActive(false);
    }
    private void getProblem()
    {
        musicPlayType = false;
        winType = false;
        bigGhost.sprite = ordinarySprite;
        problemCount = GetProblem._instance.getCount();    //得到题库总数
        // Random.Range with ints excludes the top value, so this is a valid position in the
        // unused-key list; e.g. with 3 keys left it is 0, 1 or 2.
        randomRange = Random.Range(0, problemCount);        //随机题目
        ProblemInfoClass problemInfo = GetProblem._instance.getProblemInfoById(randomRange);
        if (globe.LevelNumber == config.gameLevelLXH)
        {
            musicSourc.clip = Resources.Load("musicLXH/" + problemInfo.musicName) as AudioClip;
        }
        else
        {
            musicSourc.clip = Resources.Load("musicTXH/" + problemInfo.musicName) as AudioClip;
        }
        // Removing the drawn key keeps a question from coming back until the whole bank has been
        // used.
        GetProblem._instance.deleteById(randomRange);

        // problemCount was read before the delete, so 1 means the list is now empty and gets
        // refilled with every question.
        if (problemCount == 1)
        {
            GetProblem._instance.restartGetProblem();
        }

        questionsText.text = problemInfo.questions+"\n----这是什么鬼？";

        string[] answers = problemInfo.answer.Split('/');
        int     answerCount = answers.Length;

        for (int i = 0, length = answetTextArray.Length; i < length; i++)
        {
            freeSlots.Add(i);
        }
        answerSlots = new List<int>();
        // Picks answerCount distinct slot indices without repeats; with 4 slots and 3 choices one
        // slot keeps its old text.
        for(int i=0;i<answerCount;i++){
            int pick=Random.Range(0,freeSlots.Count);
            answerSlots.Add(freeSlots[pick]);
            freeSlots.RemoveAt(pick);
        }
        freeSlots=new List<int>();

        string[] letters = new string[] { "A", "B", "C", "D" };

        // selfLocal is the option's order in the data while the letter follows the slot; e.g.
        // answers "x/y/z" with slots 2,0,3 put "C.x" in slot 2 with selfLocal 0.
        for (int i = 0; i < answerCount; i++)
        {
            gameInfo slotInfo=answetTextArray[answerSlots[i]].gameObject.GetComponent<gameInfo>();
            slotInfo.selfLocal = i;
            slotInfo.rightId = problemInfo.rightLocation;
            slotInfo.winId = problemInfo.answerId;
            answetTextArray[answerSlots[i]].text = letters[answerSlots[i]] + "." + answers[i];
        }

    }

    public void win(int id)
    {   
        // An answerId of 99 only logs a message and ends without a win.
        if (id == 99)
        {
            print("歌曲没有");
            return;
        }
        // winType blocks a second win in the same round; getProblem clears it for the next
        // question.
        if (winType)
        {
            return;
        }

        actAnimator.enabled = true;
        actAnimator.SetTrigger("play");
        bigGhost.sprite = winSprite;
        nextLevel.SetActive(true);
        restartMusicPlay.SetActive(true);
        
        audioSourc.clip = kaca;
        playAudioFunction();
        StartCoroutine(musicSourcPlay());
        winType = true;
        musicPlayType = true;
    }
    /// <summary>
    /// Waits one second, then plays the clip only if it is not already playing and the round has
    /// not moved on; newxLevelOnClick clears musicPlayType, so a quick skip keeps the next clip
    /// silent.
    /// </summary>
    IEnumerator musicSourcPlay() {
        yield return new WaitForSeconds(1);
        if (!musicSourc.isPlaying && musicPlayType) {
            playMusicFunction();
        }
    }
    /// <summary>
    /// 音效播放
    /// </summary>
    private void playAudioFunction() {
        // GetFloat returns 0 for a missing key, so effects stay silent until a menu script stores
        // 1.
        if (PlayerPrefs.GetFloat(config.playAudio) == 1f)
        {
            audioSourc.Play();
        }
    }
    /// <summary>
    /// 背景音效
    /// </summary>
    private void playMusicFunction() {
        if (PlayerPrefs.GetFloat(config.playMusic) == 1f)
        {
            musicSourc.Play();
        }
    }

    public void lost()
    {
        // Both buttons are shown only after a win, so a wrong click after the right answer costs
        // nothing.
        if (nextLevel.activeSelf && restartMusicPlay.activeSelf)
        {
            return;
        }
        audioSourc.clip = dudu;
        playAudioFunction();
        bigGhost.sprite = lostSprite;
        hp--;
        hpShow();
        // At exactly 0 the canvases swap; the game-over buttons later restore hp and reactivate
        // the game canvas.
        if (hp == 0)
        {
            gameCanvas.SetActive(false);
            gameOverScene.SetActive(true);
        }
    }
    /// <summary>
    /// 生命值
    /// </summary>
    public void hpShow()
    {
        // Hides every heart, then shows the first hp of them; e.g. with 3 hearts and hp 1 only
        // lifeArray[0] stays visible.
        for (int i = 0; i < lifeCount; i++)
        {
            lifeArray[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < hp; i++)
        {
            lifeArray[i].gameObject.SetActive(true);
        }
    }

    public void restartMusicOnClick()
    {
        playMusicFunction();
    }
    public void newxLevelOnClick()
    {
        musicSourc.Stop();
        musicPlayType = false;
        nextLevel.SetActive(false);
        restartMusicPlay.SetActive(false);
        // The win marker is hidden through its alpha, so its object stays active.
        selectGhostObj.GetComponent<CanvasGroup>().alpha = 0f;
        getProblem();
    }
}
