using UnityEngine;

/// <summary>
/// Data for one category row, copied from a GameModel pack. CompletedRadio is a fraction shown
/// times 100 as a percent, e.g. 0.4 shows "40%".
/// </summary>
public class PrimaryDirectory  {

    /// <summary>
    /// 能否进入该目录
    /// </summary>
    /// <value><c>true</c> if can play; otherwise, <c>false</c>.</value>
    public bool CanPlay { get; set; }
    /// <summary>
    /// Gets or sets the completed.
    /// </summary>
    /// <value>The completed.</value>
    public float CompletedRadio { get; set; }
    /// <summary>
    /// Gets or sets the size.
    /// </summary>
    /// <value>The size.</value>
    public int Size { get; set; }
    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    /// <value>The name.</value>
    public string Name { get; set; }
}
