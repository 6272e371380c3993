using UnityEngine;
using UnityEngine.UI;
using WSUtils;

/// 生成贝瑟尔曲线三角面 （需要把挂节点 ）Generate a triangle surface of the Bessel curve (Need to hang nodes)  用的时候挂这个组件放图片名字为"Bessel  suocai
public class BezierLine:MaskableGraphic, IMeshModifier
{
	VertexHelper lineVertexHelper;
	Mesh lineMesh;
	//起点Starting point
	public Vector3 StartPoint;
	//控制点控制节点大小 Control point control node size
	public Vector3 MiddlePoint;
	//终点 end
	public Vector3 EndPoint;
	//点的数量 no.of points
	public int SegmentNum = 100;
	//宽度 width
	public float Width = 1;
	//颜色 color
	public Color color = Color.white;

	public Color[] colorArray=new Color[]{
		ColorUtil.hexToColor("#4effffff"),
		ColorUtil.hexToColor("#5fffffff"),
		ColorUtil.hexToColor("#9effffff"),
		ColorUtil.hexToColor("#f4ffffff"),
		
	};

	
	Vector3[] points;
	//把2d图形三角化
	public void  ModifyMesh(Mesh mesh)
	{
		using (VertexHelper   vertexHelper = new VertexHelper(mesh))
		{
			//根据路点更新三角面片和uv
			EditMesh(vertexHelper);			
			vertexHelper.FillMesh(mesh);	
		}
		
		lineMesh = mesh;
	}
	
	/// <summary>
	/// Graphic calls this on rebuild; vh.Clear in EditMesh drops the base rect quad. StartPoint,
	/// MiddlePoint and EndPoint act as vertex positions in this RectTransform's local space.
	/// </summary>
	public void ModifyMesh(VertexHelper verts)    
	{
			EditMesh(verts);	
			this.lineVertexHelper = verts;
	}

	private void EditMesh(VertexHelper vh)
    {
		// Replaced on every rebuild, so colours set on colorArray elsewhere never reach the mesh;
		// eight-digit strings carry alpha first.
		colorArray=new Color[]{
		ColorUtil.hexToColor("#4effffff"),
		ColorUtil.hexToColor("#5fffffff"),
		ColorUtil.hexToColor("#9effffff"),
		ColorUtil.hexToColor("#a3ffffff"),
		
	};
		
		//清除原来的内容Clear the original content
		vh.Clear();
		//获取贝塞尔曲线的所有点Get all the points of the Bessel curve
		points = GetBeizerList (StartPoint, MiddlePoint, EndPoint, SegmentNum);
		//从起点到第一个点Starting point to the first point
		MakeQuad( vh, StartPoint, points [0], colorArray [0], colorArray [0],null );

		for (int i = 0; i < points.Length - 1; i++)
		{	
			int colorIndex=0;

			// Fixed indices near eighths of 100: with SegmentNum 100 both ends use colour 0 and
			// the middle colour 3. Other SegmentNum values are not rescaled.
			if(i>87)
				colorIndex=0;
			else if(i>75)
				colorIndex=1;
			else if(i>62)
				colorIndex=2;
			else if(i>50)
				colorIndex=3;
			else if(i>37)
				colorIndex=3;
			else if(i>25)
				colorIndex=2;
			else if(i>12)
			colorIndex=1;
				Color c = colorArray [colorIndex];
				MakeQuad( vh, points [i], points [i + 1], c, c ,null);
		}

	}
	Vector3 getWorldPoint(Vector3 point)
	{
		// TransformPoint converts from this transform's local space to world space.
		return this.transform.TransformPoint(point);
	}
	
 
	private UIVertex[] MakeQuad(VertexHelper vh, Vector3 p0, Vector3 p1, Color c0, Color c1, UIVertex[] prvVert = null  )
	{
		//计算两个点的切线值
		var tangent = p1 - p0;
		// Crossing with the z axis gives the in-plane perpendicular; Normalize yields zero when p0
		// equals p1, so the quad collapses.
		var normal = Vector3.Cross( tangent, new Vector3( 0f, 0f, 1f ) );
		normal.Normalize();
		//设置位置 uv和颜色 = 贴图路径的顶点数据
		var verts = new UIVertex[4];

		if( prvVert != null )
		{
			verts[ 0 ]        = prvVert[ 0 ];
			verts[ 1 ]        = prvVert[ 1 ];
		}
		else
		{
			// Vertices 0 and 3 sit on the +normal side and 1 and 2 on the other, making a
			// Width-wide quad in ring order around the segment.
			verts[ 0 ].position = p0 + normal * Width * 0.5f;
			verts[ 1 ].position = p0 - normal * Width * 0.5f;
		}
		verts[ 0 ].uv0     = new Vector2( 0.0f, 0.0f );
		verts[ 1 ].uv0     = new Vector2( 1.0f, 0.0f );
		verts[ 2 ].position = p1 - normal * Width * 0.5f;
		verts[ 2 ].uv0     = new Vector2( 1.0f, 1.0f );
		verts[ 3 ].position = p1 + normal * Width * 0.5f;
		verts[ 3 ].uv0     = new Vector2( 0.0f, 1.0f );
		verts[ 0 ].color   = c0;
		verts[ 1 ].color   = c0;
		verts[ 2 ].color   = c1;
		verts[ 3 ].color   = c1;
		
 
		//设置三角面片的三角形顶点序列
		vh.AddUIVertexQuad( verts );
		//返回操作后的顶点数据
		return verts ;

	}

	public Vector3 getPoint(float t)
	{
		return CalculateQuadraticBezierPoint(t,StartPoint,MiddlePoint,EndPoint);
	}

    /// 通过求取差值得到贝塞尔曲线的点  The points of the Bessel curve are obtained by calculating the difference
    //起点到终点直线内插法 Starting the end point line interpolation
    static Vector3 CalculateQuadraticBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2)
	{
		// Quadratic Bezier (1-t)²·p0 + 2(1-t)t·p1 + t²·p2: p0 (0,0), p1 (0,10), p2 (10,0) at t 0.5
		// gives (2.5,5).
		float u = 1 - t;
		float tt = t * t;
		float uu = u * u;
		Vector3 p = uu * p0; //first term
		p += 2 * u * t * p1; //second term
		p += tt * p2; //third term
		return p;
	}

	/// <summary>
	///                      Get 得到path队列
	/// </summary>
	/// <param name="startPoint">起点 Starting point</param>
	/// <param name="controlPoint">控制点 Control point</param>
	/// <param name="endPoint">结束点 ending point</param>
	/// <param name="segmentNum">曲线节点数量以及线段的数量(越大越精确)Curve node number of And the number of lines (the greater the more accurate)</param>       
	public static Vector3[] GetBeizerList(Vector3 startPoint, Vector3 controlPoint, Vector3 endPoint, int segmentNum)
	{
		Vector3[] path = new Vector3[segmentNum];
		for (int i = 1; i <= segmentNum; i++)
		{
			float t = i / (float)segmentNum;
			path[i-1] = CalculateQuadraticBezierPoint(t, startPoint, controlPoint, endPoint);
		}
		return path;
	}
	
}
