/*
 * Runs a menu panel the same way as Scene2ButtonAction. It toggles the panel, flips the music and
 * effect flags that PlayerPrefs stores as 1 or 0, and resets lives and the unused-question list
 * before loading the start or loading scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class helpButtonAction : MonoBehaviour
{
    public GameObject menuAll;

    private Button musicButton;
    private Button audioButton;
    private Image musicImage;
    private Image audioImage;
    private Transform musicObj;
    private Transform audioObj;

    public Sprite musicOff;
    public Sprite musicOn;
    public Sprite audioOff;
    public Sprite audioOn;

    private int gameStartType;

    void Start()
    {
        menuAll.SetActive(false);
        musicObj = menuAll.transform.FindChild("menuBackImage/frame/musicGame");
        audioObj = menuAll.transform.FindChild("menuBackImage/frame/audioGame");
        musicButton = musicObj.GetComponent<Button>();
        audioButton = audioObj.GetComponent<Button>();
        musicImage = musicObj.GetComponent<Image>();
        audioImage = audioObj.GetComponent<Image>();


        musicButton.onClick.AddListener(() => { musicOnClick(); });
        audioButton.onClick.AddListener(() => { audioOnClick(); });
        gameStartType = PlayerPrefs.GetInt(config.gameStartType);
        // On the first run both flags are turned on and gameStartType is set, so later runs keep
        // the player's choice.
        if (gameStartType == 0)
        {
            PlayerPrefs.SetFloat(config.playMusic, 1);     //记录开始的声音标记
            PlayerPrefs.SetFloat(config.playAudio, 1);     //playMusic为1时候可以播放音频
            PlayerPrefs.SetInt(config.gameStartType, 1);
        }

        // An enabled flag shows the Off sprite and a disabled one the On sprite, matching the
        // click handlers below.
        if (PlayerPrefs.GetFloat(config.playMusic) == 1f)
        {
            musicImage.sprite = musicOff;
        }
        else
        {
            musicImage.sprite = musicOn;
        }
        if (PlayerPrefs.GetFloat(config.playAudio) == 1f)
        {
            audioImage.sprite = audioOff;
        }
        else
        {
            audioImage.sprite = audioOn;
        }
    }


    public void menuOnClick()
    {
        menuAll.SetActive(!menuAll.activeSelf);
    }

    public void returnIndexOnClick()
    {
        // hp is static and would survive the reload, so it is set back to full first.
        GameAction.hp = config.maxHp;
        GetProblem.saveDic = new System.Collections.Generic.List<int>();
        Application.LoadLevel(config.gameStart);
    }

    public void restartOnClick()
    {
        GameAction.hp = config.maxHp;
        GetProblem.saveDic = new System.Collections.Generic.List<int>();
        Application.LoadLevel(config.gameLevelLoad);
    }

    public void musicOnClick()
    {
        // Flips between 1 and 0; any other stored value counts as off and becomes 1.
        if (PlayerPrefs.GetFloat(config.playMusic) == 1f)
        {
            PlayerPrefs.SetFloat(config.playMusic, 0);
            musicImage.sprite = musicOn;
        }
        else
        {
            PlayerPrefs.SetFloat(config.playMusic, 1);
            musicImage.sprite = musicOff;
        }
    }
    public void audioOnClick()
    {
        if (PlayerPrefs.GetFloat(config.playAudio) == 1f)
        {
            PlayerPrefs.SetFloat(config.playAudio, 0);
            audioImage.sprite = audioOn;
        }
        else
        {
            PlayerPrefs.SetFloat(config.playAudio, 1);
            audioImage.sprite = audioOff;
        }
    }
}
