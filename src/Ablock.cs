/*
 * Represents one letter tile and drives word selection by dragging. A press starts a selection,
 * entering a neighbouring tile (diagonals included) appends it to the shared static AblocKs path,
 * and re-entering the previous tile backs up one step; GameControl.genxingText runs after each
 * change. Path tiles get Dropnum -1 so Drop skips them. Remaining tiles in the same column with a
 * smaller y than a removed tile count it, and Dropend shifts y by that count. kaisLiz marks a tile
 * finished and plays its particles half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Ablock : MonoBehaviour
{
    /// <summary>
    /// Shared by all tiles; panduan ignores input unless both are true.
    /// </summary>
    public static bool pressflag = false, startflag = false;
    public char value;
    /// <summary>
    /// The current selection path in order, static so every tile appends to and reads the same
    /// list.
    /// </summary>
    public static List<Ablock> AblocKs = new List<Ablock>();
    /// <summary>
    /// Tiles that have to fall; a tile is added only on its first counted drop.
    /// </summary>
    public static List<Ablock> Drops = new List<Ablock>();
    public static GameObject gamecontrol;
    /// <summary>
    /// -1 marks a tile in the current path, 0 means no fall, and a positive value is the number of
    /// rows it will move.
    /// </summary>
    public int Dropnum = 0;
    public ParticleSystem liziobj;
    public bool finish = false;
    public Sprite[] image = new Sprite[2];
    public Vector2 position = Vector2.one;//小方块的index
    public RectTransform Rt;
    public BoxCollider2D B2d;
    public Image _image;
    private static GameObject zhepanl;
    /// <summary>
    /// The first finishing tile's coroutine that sees this set plays sound 4 and clears it, so a
    /// batch of finished tiles plays the sound once.
    /// </summary>
    public static bool m_sflag = false;
    private static GameObject choujobj;
    public Text vtext;
    /// <summary>
    /// OnMouseDown starts a selection only once Time.time has passed this value.
    /// </summary>
    public float next;
    // Use this for initialization
    void Start()
    {
        // The first tile to start finds GameControl and caches it and its cover panel statically
        // for all tiles.
        if (gamecontrol == null)
        {
            gamecontrol = GameObject.Find("GameControl");
            zhepanl = gamecontrol.GetComponent<GameControl>().zhepanl;
        }
    }
    //赋值
    public void setValue(char c)
    {
        value = c;
        this.vtext.text = c.ToString();
    }
    void OnMouseDown()
    {
        if (Time.time > next)
        {//限制拖拽0.15秒
            pressflag = true;
            panduan();
        }
    }
    void OnMouseEnter()
    {
        panduan();
    }

    //判断方块是否选择完毕	
    void panduan()
    {
        // Input is also ignored on finished tiles and while the shared cover panel is shown.
        if (pressflag == false || finish || zhepanl.activeSelf || startflag == false || GameControl.chouflag == true)
        {//游戏暂停
            return;
        }
        PlaySound.Psound.playsound(1);
        int n = AblocKs.Count;
        var bcolor = new Color(161f / 255f, 230f / 255f, 230f / 255f, 1.0f);
        bool changed = false;
        if (n == 0)
        {//第一次添加
            _image.sprite = image[1];
            vtext.color = bcolor;
            zhengdong();
            AblocKs.Add(this);
            changed = true;
        }
        else
        {
            Ablock _ablock = AblocKs[n - 1];
            // Staying over the last tile adds nothing.
            if (this == _ablock)
            {
                return;
            }
            Vector3 index_ = _ablock.position;
            // e.g. path A, B, C and the pointer goes back onto B: C is removed and its sprite,
            // colour and Dropnum are reset.
            if (n > 1 && AblocKs[n - 2] == this)
            {//往回一步
                AblocKs.RemoveAt(n - 1);
                _ablock._image.sprite = image[0];
                _ablock.vtext.color = Color.white;
                _ablock.Dropnum = 0;
                changed = true;
            }
            else if (Mathf.Abs(index_.x - position.x) < 2 && Mathf.Abs(index_.y - position.y) < 2)
            {

                for (int i = 0; i < AblocKs.Count; i++)
                {
                    if (AblocKs[i] == this)
                    {
                        //不能重复选择
                        return;
                    }
                }
                Dropnum = -1;
                AblocKs.Add(this);
                _image.sprite = image[1];
                vtext.color = bcolor;
                zhengdong();
                changed = true;
            }

        }
        if (changed)
        {
            gamecontrol.GetComponent<GameControl>().genxingText();
        }
    }
    public void SetImage(int n)
    {//设置图片
        _image.sprite = image[n];
        if (n == 0)
        {
            vtext.color = Color.white;
        }
        else
        {
            vtext.color = new Color(161f / 255f, 230f / 255f, 230f / 255f, 1.0f);
        }
    }
    public void Drop(Vector2 _position)
    {
        if (Dropnum == -1)
        {
            return;
        }
        // e.g. for a removed tile at (1,5), a tile at (1,2) counts it; another removed tile at
        // (1,4) raises its Dropnum to 2.
        if (position.y < _position.y && position.x == _position.x)
        {
            if (Dropnum == 0)
            {
                Drops.Add(this);
            }
            Dropnum++;
        }
    }

    void zhengdong()
    {
        Sequence sq = DOTween.Sequence();
        sq.Append(transform.DOScale(new Vector3(0.9f,0.9f,1f),0.1f));
        sq.Append(transform.DOScale(Vector3.one, 0.1f));
    }
    public void Dropend()
    {
        // Applies the counted fall to the stored index and resets the count for the next removal.
        position = new Vector2(position.x, position.y + Dropnum);
        Dropnum = 0;
    }

    public void kaisLiz()
    {
        // Setting finish makes panduan ignore this tile from now on.
        finish = true;
        StartCoroutine(lizi());
    }
    IEnumerator lizi()
    {
        yield return new WaitForSeconds(0.5f);
        if (m_sflag)
        {
            PlaySound.Psound.playsound(4);
            m_sflag = false;
        }
        liziobj.Play();
    }




}
