/*
 * Checks whether the letter grid left after a move can still spell any word that has not been
 * found. The grid is held as a map from cell index y*linx+x to its letter. init fills the map, zqW
 * blanks a found word, and panduan removes the used cells. panduan then drops the remaining
 * letters down each column and runs a depth-first search over the eight neighbours for each word
 * left.
 */
using UnityEngine;
using System.Collections.Generic;

public class Isstuck {

	public Dictionary<int ,char> Value=new Dictionary<int ,char>();
	private string[] word;
	private int[] stept;
	private int linx;
	private int liny;
	private int level;
	private bool found;

	public Isstuck(int n,int x,int y){
		level = n;
		linx = x;
		liny = y;
	}


	public void init(){
		if (level == 0) {   //关卡1 无断路
			return;
		}
		word=ReadPuzzle.word.Split (',');
		string[] c=ReadPuzzle.linec.Split(',');
		// Offsets to the eight neighbours. Entries 0–2 step left, 3–4 step straight up or down,
		// and 5–7 step right, so edge cells can skip one side by index range.
		stept=new int[]{-1,-1+linx,-1-linx,linx,-linx,1,1+linx,1-linx};
		for (int y = 0; y < liny; y++) {
			char[] cc=c[y].ToCharArray();
			for(int x=0;x<linx;x++){
				Value[y * linx + x] = cc[x];
			}
		}
	}

	public void zqW(int i){
		if (level == 0) {   //关卡1 无断路
			return;
		}
		word[i]=string.Empty;        //删除一个单词
	}

	public bool panduan(List<int> li){
		for (int i = 0; i < li.Count; i++) {
			Value.Remove (li[i]);   //删除独空格
		}
		gxGame ();
		found = false;
		for (int i = 0; i < word.Length; i++) {
			if (word [i] != string.Empty) {
				getword (word [i]);
				if (found == true) {
					return true;   //只要有一个能连通，则未断路
				}
			}
		}
		return false;
	}

	//判断是否存在正方向链
	private void getword(string str){
		char[] cs = str.ToCharArray ();   //取开头字母
		// The keys are copied because the loop removes and restores entries while it iterates.
		List<int> li =new List<int>(Value.Keys);

		foreach( int t in li){
			if(Value[t]==cs[0]){
				// The cell is taken out while the search runs so that no path reuses it, then put
				// back.
				Value.Remove(t);
				getchar(t,0,cs);
				Value[t]=cs[0];
			}
		}
	}
	//递归方法
	private void getchar(int k,int n,char[] Cstr){
		if ((n + 1) == Cstr.Length) {
			found =true;
			return;
		}
		int l1=0;   //头部不能和尾部相连
		int l2=8;
		// A left-edge cell skips offsets 0–2 and a right-edge cell skips 5–7. This keeps paths
		// from wrapping to the other end of a row.
		if (k % linx == 0) {
			l1=3;
		} else if (k % linx ==linx-1) {
			l2=5;
		}
		for (int i = l1; i < l2; i++) {   //周围8个格子
			int a = k+ stept [i];
			if(Value.ContainsKey(a)){   //是否存在此格子
				if(Value[a]==Cstr[n+1]){
					Value.Remove(a);
					getchar(a,n+1,Cstr);
					Value[a]=Cstr[n+1];
				}

			}
		}
	}
		
	private void gxGame(){
		for(int i=0;i<linx;i++){
			int ke=0;
			// Each column is scanned from the bottom row upward. ke counts the empty cells seen so
			// far, and each letter moves down by ke rows. For example, with 3 columns, if cell 6
			// is empty, cell 3 moves to 6 and cell 0 moves to 3.
			int key=linx*(liny-1)+i;
			while (true) {
				if (key > -1) {
					if (Value.ContainsKey (key)) {   //是否存在此格子
						if (ke > 0) {
							if (ke > 0) {
								Value.Add (key + ke * linx, Value [key]);
								Value.Remove (key);
							}
						}
					} else {
						ke++;
					}
					key -= linx;
				} else {
					break;
				}
			}
		}
	}
}
