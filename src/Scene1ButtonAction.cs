/*
 * Drives the start menu: two level buttons store the chosen level in globe and load the loading
 * scene, and an exit dialog opened by Escape or a button either quits the app or closes. Start
 * stores 0 under gameHelp before reading it back, so helpType is always 0 and goHelp does the
 * loading itself and returns false.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scene1ButtonAction : MonoBehaviour
{
    private GameObject  exitObj;
    private Button      yesButton;
    private Button      noButton;
    private int         helpType=0;
    void Start()
    {
        PlayerPrefs.SetInt(config.gameHelp, 0);
        exitObj = GameObject.Find("exit");
        exitObj.SetActive(false);
        yesButton = exitObj.transform.FindChild("yesBj").GetComponent<Button>();
        noButton = exitObj.transform.FindChild("noBj").GetComponent<Button>();

        yesButton.onClick.AddListener(() => { yesAction(); });
        noButton.onClick.AddListener(() => { noAction(); });

        helpType = PlayerPrefs.GetInt(config.gameHelp); 
    }
    void Update()
    {
        // GetKey stays true while Escape is held, so the dialog is shown again every frame;
        // noAction can only close it after release.
        if (Input.GetKey(KeyCode.Escape))
        {
            exitObj.SetActive(true);
        }
    }

    public void startOnClick()
    {
        if (goHelp(config.gameLevelLXH))
        {
            globe.LevelNumber = config.gameLevelLXH;
            Application.LoadLevel(config.gameLevelLoad);
        }
    }

    public void buyOnClick()
    {
        if (goHelp(config.gameLevelTXH))
        {
            globe.LevelNumber = config.gameLevelTXH;
            Application.LoadLevel(config.gameLevelLoad);
        }
    }
    private bool goHelp(int level) {
        if (helpType == 0)
        {
            globe.LevelNumber = level;
            Application.LoadLevel(config.gameLevelLoad);
            return  false;
        }
        return true;
    }

    public void exitOnClick()
    {
        exitObj.SetActive(true);
    }

    public void yesAction()
    {
        Application.Quit();
    }
    public void noAction()
    {
        exitObj.SetActive(false);
    }
}
