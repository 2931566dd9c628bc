/*
 * Runs one quiz round in the help scene. It fills the question and the lettered answer slots from
 * the problem chosen by config.musicPosition, and preloads config.gameScene without activating it.
 * Answer slots report back through win or lost. A win plays a sound and the animation, then the
 * song after one second, then shows the next-level panel. A wrong answer costs one hp. The help
 * button uses the same win path, and clicking next level lets the preloaded scene activate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class helpGameAction : MonoBehaviour {

	public Text questionsText;
	public Text[] answetTextArray;
	private int problemCount;
	public int randomRange;
	public saveMusicAll musicAll;
	public AudioSource musicSourc;
	public AudioSource audioSourc;
	public float musicSourcVolume;
	public bool winType;
	public GameObject nextLevel;
	public GameObject restartMusicPlay;
	public GameObject selectGhostObj;
	private int lifeCount;
	public Sprite winSprite;
	public Sprite lostSprite;
	public Sprite ordinarySprite;
	private Image bigGhost;
	private Animator actAnimator;
	public AudioClip kaca;
	public AudioClip dudu;
	private GameObject gameCanvas;
	private bool musicPlayType;
	private GameObject help;
	private int helpType;
	private Button helpButton;
	private AsyncOperation async;
	private GameObject depthMask;
	private GameObject fingerGameObj;
	private GameObject nextLevelButton;
	private depthAction depthMaskAnimation;
	public List<GameObject> lifeArray = new List<GameObject>();
	private List<int> answerSlots = new List<int>();
	private List<int> freeSlots = new List<int>();

	/// <summary>
	/// Static, so the remaining hp carries over between scene loads; it starts at config.maxHp and
	/// is only ever decremented in this class.
	/// </summary>
	public static int hp = config.maxHp;

	void Start () 
	{
		fingerGameObj=GameObject.Find("Finger");
		nextLevelButton=GameObject.Find("nextLevelButton");
		depthMask=GameObject.Find("depthMask");
		gameCanvas=GameObject.Find("Canvas");
		helpShow();
		actAnimator=GameObject.Find("Animation").GetComponent<Animator>();
		actAnimator.enabled=false;
		bigGhost=GameObject.Find("bigGhost").GetComponent<Image>();
		lifeCount=lifeArray.Count;
		hpShow();
		getProblem();
		nextLevel.SetActive(false);
		restartMusicPlay.SetActive(false);
		depthMaskAnimation=depthMask.GetComponent<depthAction>();
	}

	void helpShow()
	{
		help=gameCanvas.transform.FindChild("help").gameObject;
		help.SetActive(false);
		helpType=PlayerPrefs.GetInt(config.gameHelp);
		help.SetActive(true);
		helpButton=gameCanvas.transform.FindChild("helpButton").GetComponent<Button>();
		// Clicking help reveals the selection marker, wins with the current problem id, stores
		// that id under config.gameHelp and shows the explanation.
		helpButton.onClick.AddListener(() =>
		{
			selectGhostObj.GetComponent<CanvasGroup>().alpha=1;
			win(config.musicPosition);
			PlayerPrefs.SetInt(config.gameHelp,config.musicPosition);
			GetProblem._instance.explainTxt();
		});
	}

	IEnumerator nextLevelShow()
	{
		// Started from musicSourcPlay, so the panel appears about 7.6 seconds after win: 1 second
		// there plus 6.6 here.
		yield return new WaitForSeconds(6.6f);
		depthMaskAnimation.winQuadShow();
		nextLevel.SetActive(true);
		fingerGameObj.transform.position=nextLevelButton.transform.position;
	}

	void getProblem()
	{
		musicPlayType=false;
		winType=false;
		bigGhost.sprite=ordinarySprite;
		problemCount=GetProblem._instance.getCount();
		randomRange=Random.Range(0,problemCount);
		helpType=PlayerPrefs.GetInt(config.gameHelp);
		// The question is always chosen by config.musicPosition, so the random index above does not
		// pick it.
		ProblemInfoClass problemInfo=GetProblem._instance.getProblemInfoById(config.musicPosition);
		musicSourc.clip=Resources.Load("musicLXH/"+problemInfo.musicName) as AudioClip;
		questionsText.text=problemInfo.questions+"\n----这是什么鬼？";
		string[] answers=problemInfo.answer.Split('/');
		int answerCount=answers.Length;
		for(int i=0;i<answetTextArray.Length;i++)
		{
			freeSlots.Add(i);
		}
		// answerSlots is the identity order 0..answerCount-1, so answer i goes to slot i with letter
		// A, B, C or D.
		answerSlots=new List<int>();
		for(int i=0;i<answerCount;i++)
		{
			answerSlots.Add(i);
		}
		freeSlots=new List<int>();
		string[] letters=new string[]{"A","B","C","D"};
		// Each slot's parent helpGameInfo gets its index plus the problem's right location and
		// answer id, so a slot counts as correct when its index equals rightLocation; for an
		// answer string x/y/z the texts become A.x, B.y and C.z.
		for(int i=0;i<answerCount;i++)
		{
			helpGameInfo slotInfo=answetTextArray[answerSlots[i]].transform.parent.GetComponent<helpGameInfo>();
			slotInfo.selfLocal=i;
			slotInfo.rightId=problemInfo.rightLocation;
			slotInfo.winId=problemInfo.answerId;
			answetTextArray[answerSlots[i]].text=letters[answerSlots[i]]+"."+answers[i];
		}
		// The next scene loads in the background but stays inactive until newxLevelOnClick allows
		// activation.
		async=Application.LoadLevelAsync(config.gameScene);
		async.allowSceneActivation=false;
	}

	public void win(int id)
	{
		// An id of 99 only prints a message and returns, so no win state is set.
		if(id==99)
		{
			print("歌曲没有");
			return;
		}
		// winType is cleared only in getProblem at Start, so after one win every later call
		// returns here.
		if(winType)
			return;
		actAnimator.enabled=true;
		actAnimator.SetTrigger("play");
		bigGhost.sprite=winSprite;
		audioSourc.clip=kaca;
		playAudioFunction();
		StartCoroutine(musicSourcPlay());
		winType=true;
		musicPlayType=true;
	}

	IEnumerator musicSourcPlay()
	{
		yield return new WaitForSeconds(1f);
		// Plays the song only if it is not already playing and the round is still flagged for
		// music.
		if(!musicSourc.isPlaying && musicPlayType)
		{
			playMusicFunction();
		}
		StartCoroutine(nextLevelShow());
	}

	void playAudioFunction()
	{
		// Sound stays off unless the stored preference is exactly 1; an unset key reads as 0.
		if(PlayerPrefs.GetFloat(config.playAudio)==1)
			audioSourc.Play();
	}

	void playMusicFunction()
	{
		if(PlayerPrefs.GetFloat(config.playMusic)==1)
			musicSourc.Play();
	}

	public void lost()
	{
		// Wrong answers are ignored only while both the next-level panel and the replay button are
		// shown.
		if(nextLevel.activeSelf && restartMusicPlay.activeSelf)
			return;
		audioSourc.clip=dudu;
		playAudioFunction();
		bigGhost.sprite=lostSprite;
		hp--;
		hpShow();
		if(hp==0)
		{
			gameCanvas.SetActive(false);
		}
	}

	public void hpShow()
	{
		// Hides every icon first, then shows the first hp of them, so with 3 icons and hp 2 the
		// third stays hidden.
		for(int i=0;i<lifeCount;i++)
		{
			lifeArray[i].gameObject.SetActive(false);
		}
		for(int i=0;i<hp;i++)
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
		PlayerPrefs.SetInt(config.gameHelp,config.onHelpScene);
		musicSourc.Stop();
		musicPlayType=false;
		nextLevel.SetActive(false);
		restartMusicPlay.SetActive(false);
		selectGhostObj.GetComponent<CanvasGroup>().alpha=0;
		async.allowSceneActivation=true;
	}
}
