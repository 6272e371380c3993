/*
 * One letter cell on a grid board. It keeps its grid coordinates, sends mouse presses and drags
 * over it to the shared GamePrsenter, and switches its text color between idle, selected and
 * answer states. The static fields downf, size and Gamp are shared by every cell and must be set
 * before input arrives. Once setAnswerChar has run, restoreStillState no longer turns the text
 * black.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using WSUtils;

public class CharView : MonoBehaviour
{
    public Text text;
    private bool isAnswerState;
    public float XPosition
    {
        get
        {
            return transform.position.x;
        }

        private set
        {

        }
    }

    public float YPosition
    {
        get
        {

			return transform.position.y;
        }

        private set
        {

        }
    }

    
    public int PointX;
    public int PointY;
 	public static bool downf=false;
 	public static float size;
 	public  RectTransform trec;
 	public static GamePrsenter Gamp=null;
 	void Start()
 	{
 		transform.GetComponent<BoxCollider2D>().size=new Vector2(size,size);
 		trec=text.GetComponent<RectTransform>();

 	}
    public void init(int x, int y)
    {
        PointX = x;
        PointY = y;
    }

    public Vector3 GetPosition()
    {
        return new Vector3(XPosition, YPosition);
    }

    internal void restoreStillState()
    {
		if(!isAnswerState)
			text.color = Color.black;
    }

    internal void showSelectedState()
    {
        text.color = Color.white;
    }

    internal string getChar()
    {
        return text.text;
    }

    internal void setAnswerChar()
    {
        if (!isAnswerState)
        {
            isAnswerState = true;
            text.color = Color.white;
        }
            
    }
    void OnMouseDown()
	{
		if(!DialogAnimationTool.zhepanl.activeSelf)
    	Gamp.TouchDown(new Point(this.PointX,this.PointY));
	}
    void OnMouseEnter()
    {

                if (downf && !DialogAnimationTool.zhepanl.activeSelf)
                {
                    Gamp.TouchMove(new Point(this.PointX,this.PointY));
                    move();

                }
    }
 	public void move()
    {
    	// Tweens the text from half a cell above back down to its place, then resets
    	// anchoredPosition to zero so repeated tweens leave no offset.
    	text.transform.DOLocalMoveY(size/2,0.3f).From().OnComplete(()=>trec.anchoredPosition=Vector2.zero);
    }
}
