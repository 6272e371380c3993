/*
 * Draws the selection lines over the 11-column board. One reusable child named "line" follows the
 * drag, starting as a short stub at the touched cell and then stretching to the current end cell.
 * Each found answer gets its own line from the "Prefabs/answerLine" resource. Awake works out the
 * cell size and publishes it to CharView.size, which UIGame later uses to size the grid cells.
 */
using UnityEngine;
using UnityEngine.UI;

public delegate void OnTouchUp();

public class LineBoard : MonoBehaviour
{
    /// <summary>
    /// Stub end point used at touch down, before any target cell is chosen.
    /// </summary>
    private readonly Vector3 defaultMeshLineEndPoint = new Vector3(0, 1);

    private Vector2 rectp;

    private GameObject lineGameObject;

    private float charSize;

    private UIMeshLine meshLine;

    private OnTouchUp onTouchUp;

    private CharView endView;
    private CharView startView;
    private Color color;
    private bool drawTemp;

    private void Awake()
    {
        lineGameObject = transform.Find("line").gameObject;
        meshLine = lineGameObject.GetComponent<UIMeshLine>();
        // Board width split over 11 columns; also the unit for every line end point.
        charSize = transform.GetComponent<RectTransform>().rect.width / 11;
        CharView.size = charSize;
    }

    /// <summary>
    /// The listener must be set before the first TouchUp, which calls it unconditionally.
    /// </summary>
    public void setTouchListener(OnTouchUp tu)
    {
        onTouchUp = tu;
    }

    internal void setTouchDownView(CharView charView, Color color)
    {
        lineGameObject.transform.position = new Vector3(charView.XPosition, charView.YPosition);
        lineGameObject.transform.SetAsLastSibling();
        meshLine.points[1].point = defaultMeshLineEndPoint;
        meshLine.color = color;
        lineGameObject.SetActive(true);
    }

    public void TouchDwon()
    {
        CharView.downf = true;
    }

    public void TouchUp()
    {
        CharView.downf = false;
        onTouchUp();
    }

    internal void hideLine()
    {
        lineGameObject.SetActive(false);
    }

    internal void setTempLine(CharView startView, CharView endView, int currentDirection, Color color)
    {
        this.startView = startView;
        this.endView = endView;
        this.color = color;
        this.drawTemp = true;
        meshLine.points[1].point = getEndPoint(startView, endView);
        meshLine.color = color;
        // Deactivating and then reactivating the line makes it go through Unity's disable and
        // enable callbacks after the end point and color have changed.
        lineGameObject.SetActive(false);
        lineGameObject.SetActive(true);
    }

    private Vector3 getEndPoint(CharView start, CharView end)
    {
        // End point relative to the start cell, with columns (PointY) on x and rows (PointX) on
        // negative y. From cell (2,3), end cell (2,6) gives (3*charSize, 0), and end cell (5,3)
        // gives (0, -3*charSize), a line going down.
        return new Vector3((end.PointY - start.PointY) * charSize, (start.PointX - end.PointX) * charSize);
    }

    public void addAnswer(CharView startCharView, CharView endCharView, int direction, Color fillColor)
    {
        GameObject answerLine = Instantiate(Resources.Load<GameObject>("Prefabs/answerLine"));
        UIMeshLine answerMeshLine = answerLine.GetComponent<UIMeshLine>();
        answerMeshLine.color = fillColor;
        answerMeshLine.points[1].point = getEndPoint(startCharView, endCharView);
        answerLine.SetActive(true);
        // Parented without keeping world position, then moved so its origin sits on the start
        // cell.
        answerLine.transform.SetParent(gameObject.transform, false);
        answerLine.transform.position = startCharView.GetPosition();
    }
}
