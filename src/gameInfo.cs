/*
 * Sits on each answer text and judges a click. GameAction copies in the data that marks the right
 * option, and the click moves the win or lost marker to this row and calls GameAction.win or lost.
 */
using UnityEngine;

public class gameInfo : MonoBehaviour
{
    public int selfLocal;  //本体的位置info
    public int rightId;  //info.rightId  在这道题里面的rightLocation信息
    public int winId;  //information

    private GameObject  gameActionObj;
    private GameAction   info;
    private GameObject  selectGhost;
    private CanvasGroup ghostCanvasGroup;

    private GameObject  selectLostGhost;
    private CanvasGroup ghostLostCanvasGroup;
    void Start()
    {
        gameActionObj = GameObject.Find("GameAction");
        info = gameActionObj.GetComponent<GameAction>();

        selectGhost = GameObject.Find("selectGhost");
        ghostCanvasGroup = selectGhost.GetComponent<CanvasGroup>();

        selectLostGhost = GameObject.Find("selectLostGhost");
        ghostLostCanvasGroup = selectLostGhost.GetComponent<CanvasGroup>();
    }

    public void gameOnClick() {
        if (!info.winType)
        {

            ghostCanvasGroup.alpha = 0;
            ghostLostCanvasGroup.alpha = 0;
            
            // selfLocal is the option's order in the data, so it matches rightLocation no matter
            // which slot the option was shuffled into.
            if (selfLocal == rightId)    //win
            {
                ghostCanvasGroup.alpha = 1;
                ghostCanvasGroup.transform.localPosition = new Vector3(ghostCanvasGroup.transform.localPosition.x, gameObject.transform.localPosition.y, ghostCanvasGroup.transform.localPosition.z);
                info.win(winId);
            }
            else
            {
                ghostLostCanvasGroup.alpha = 1;
                // If the lost marker already sits at this row, the same wrong option was clicked
                // again and no further life is lost.
                if (gameObject.transform.localPosition.y == ghostLostCanvasGroup.transform.localPosition.y)
                {
                    return;
                }
                ghostLostCanvasGroup.transform.localPosition = new Vector3(ghostCanvasGroup.transform.localPosition.x, gameObject.transform.localPosition.y, ghostCanvasGroup.transform.localPosition.z);
                info.lost();
            }
        }
    }
}
