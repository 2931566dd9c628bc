/*
 * Shows an animated loading screen while it loads either the help level or the game scene, chosen
 * by the stored config.gameHelp value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class loadAction : MonoBehaviour {
	public List<Sprite> ghostTwo;
	private Image ghostImage;
	private Text loadText;

	string load="Loading";
	private float lastTime=0.5f;
	private float newTime;
	int ghostTwoCount;
	int ghostIndex;
	//控制读取中显示
	private int dotCount;
	private int loadMax=5;
	private int helpType;

	private GameObject myCamera;

	// Use this for initialization
	void Start () 
	{
		ghostImage=GameObject.Find("Canvas/Panel/ghostImage").GetComponent<Image>();
		loadText=GameObject.Find("Canvas/Panel/load").GetComponent<Text>();
		helpType=PlayerPrefs.GetInt(config.gameHelp);
		ghostIndex=0;
		ghostImage.sprite=ghostTwo[ghostIndex];
		ghostTwoCount=ghostTwo.Count;
		StartCoroutine(loadScene());
	}
	
	// Update is called once per frame
	void Update () 
	{ 
		newTime+=Time.deltaTime;
		// Every half second the ghost sprite advances, wrapping by modulo, and the text gains a
		// dot; dotCount runs 0 to 4, so the text cycles from Loading to Loading.... and back.
		if(newTime>lastTime)
		{
			ghostIndex++;
			ghostImage.sprite=ghostTwo[ghostIndex%ghostTwoCount];
			newTime=0;
			string addPoint=string.Empty;
			for(int i=0;i<dotCount;i++)
			{
				addPoint+=".";
			}
			dotCount++;
			if(dotCount==loadMax)
				dotCount=0;
			loadText.text=load+addPoint;
		}
	}


	AsyncOperation async;

	IEnumerator loadScene()
	{
		yield return new WaitForSeconds(0.1f);
		 
		// A value of 0, which is also what an unset key returns, selects the help level.
		if(helpType==0)
		{
			async = Application.LoadLevelAsync (config.gameLevelHELP);
		}
		else
		{
			async = Application.LoadLevelAsync (config.gameScene);
		}
		yield return async;

	}
}
