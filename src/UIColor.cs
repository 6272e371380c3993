using UnityEngine;
using WSUtils;

/// <summary>
/// Color Utiltiy,
/// </summary>
public class UIColor
{
	/// <summary>
	/// Same seven colours, in the same order, as the pack colours in GameResources.
	/// </summary>
	private static readonly Color[] directoryColors = new[]
    {
        ColorUtil.hexToColor ("#7be833"), //lemon green green
        ColorUtil.hexToColor ("#00baff"), //water blue
        ColorUtil.hexToColor ("#546cff"), // dull purple
        ColorUtil.hexToColor ("#c965f8"), //light pink
        ColorUtil.hexToColor ("#f86569"), //salmon
        ColorUtil.hexToColor ("#e8c033"), //yellow
        ColorUtil.hexToColor ("#1ae0d4")  //cyan
    };

	/// <summary>
	/// Eight entries; indices outside 0..7 throw.
	/// </summary>
	private static readonly Color[] answerColors = new[]
    {
        ColorUtil.hexToColor ("#00c2a0"), //cyan
        ColorUtil.hexToColor ("#0092d7"), //blur
        ColorUtil.hexToColor ("#ff51a7"), //pink
        ColorUtil.hexToColor ("#ab3af3"), //green
        ColorUtil.hexToColor ("#f04e51"), //red
        ColorUtil.hexToColor ("#ffa800"), //brown yellow
        ColorUtil.hexToColor ("#3bb500"), //dark green
        ColorUtil.hexToColor ("#5e61fb")  //purple
    };

	public UIColor()
	{
	}

	/// <summary>
	/// Returns the shared array itself, so changing an element affects every caller; the private
	/// setters discard values.
	/// </summary>
	public static Color[] DirectoryColors
    {
        get { return directoryColors; }
        private set {  }
    }

	public static Color[] AnswerColors
	{
		get { return answerColors; }
		private set {  }
	}
}
