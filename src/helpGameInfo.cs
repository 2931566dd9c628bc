/*
 * Handles a click on one answer slot by comparing its index with the correct location set by
 * helpGameAction, moving the right or wrong marker to its row, then reporting win or lost.
 */
using UnityEngine;
using UnityEngine.UI;

public class helpGameInfo : MonoBehaviour {

	public int selfLocal;
	public int rightId;
	public int winId;
	private GameObject gameActionObj;
	private helpGameAction info;
	private GameObject selectGhost;
	private CanvasGroup ghostCanvasGroup;
	private GameObject selectLostGhost;
	private CanvasGroup ghostLostCanvasGroup;
	
	void Start () 
	{

		gameActionObj=GameObject.Find("GameAction");
		info=gameActionObj.GetComponent<helpGameAction>();
		selectGhost = GameObject.Find("selectGhost");
		ghostCanvasGroup=selectGhost.GetComponent<CanvasGroup>();
		selectLostGhost=GameObject.Find("selectLostGhost");
		ghostLostCanvasGroup=selectLostGhost.GetComponent<CanvasGroup>();

	}
	 

	public void gameOnClick()
	{
		if(!info.winType)
		{
			ghostCanvasGroup.alpha=0;
			ghostLostCanvasGroup.alpha=0;
			if(selfLocal==rightId)
			{
				
				ghostCanvasGroup.alpha=1;
				// Only the y position changes, aligning the marker with this row.
				selectGhost.transform.localPosition=new Vector3(selectGhost.transform.localPosition.x,transform.localPosition.y,selectGhost.transform.localPosition.z);
				info.win(winId);
			}
			else
			{
				
				ghostLostCanvasGroup.alpha=1;
				// A repeat click on the wrong answer already marked returns here, so it costs no
				// second hp.
				if(gameObject.transform.localPosition.y==selectLostGhost.transform.localPosition.y)
					return;
				selectLostGhost.transform.localPosition=new Vector3(selectGhost.transform.localPosition.x,transform.localPosition.y,selectGhost.transform.localPosition.z);
				info.lost();
			}
		}
	}
	
}
