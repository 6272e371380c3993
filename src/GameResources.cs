/*
 * Holds static lookup tables for pack colors and pack icons. The static constructor loads the
 * eleven icon sprites from Resources once, on first use of the class.
 */
using UnityEngine;
using System.Xml.Serialization;
using WSUtils;



public class GameResources
{

	private static readonly Color[] colors = new[]
		{
			ColorUtil.hexToColor("#7be833"),  //lemon green green
            ColorUtil.hexToColor("#00baff"),  //water blue
            ColorUtil.hexToColor("#546cff"),  // dull purple
            ColorUtil.hexToColor("#c965f8"),  //light pink
            ColorUtil.hexToColor("#f86569"),  //salmon
            ColorUtil.hexToColor("#e8c033"),  //yellow
            ColorUtil.hexToColor("#1ae0d4")  //cyan
		};

	private static readonly Sprite[] icons = new Sprite[11];


	static GameResources()
	{
		for( int i=0; i<icons.Length; i++ )
		{
			icons[i] = Resources.Load<Sprite>( string.Format("Sprites/ic_category_{0}",i));
		}
	}




	/// <summary>
	/// The index is used directly, so it must be in 0 to 6; GetPackIcon likewise needs 0 to 10.
	/// </summary>
	public static Color GetPackColors( int index )
	{
		return colors[index];
	}

	public static Sprite GetPackIcon( int index )
	{
		return icons[index];
	}
	
}
