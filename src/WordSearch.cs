/*
 * Describes the XML layout of the player data file. A WordSearch root holds PuzzlePack elements,
 * each with a Name attribute and a list of Puzzle elements.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlRootAttribute("WordSearch")]
public class WordSearch
{
    public WordSearch()
    {
        PuzzlePacks = new List<PuzzlePack>();
    }

    [XmlArray, XmlArrayItem(type: typeof(PuzzlePack), ElementName = "PuzzlePack")]
    public List<PuzzlePack> PuzzlePacks { get; set; }
}

public class PuzzlePack
{
    public PuzzlePack()
    {
        puzzles = new List<Puzzle>();
    }

    private const Single DEFAULT_INVALID_COMPLETED_RADIO = Single.MinValue;

    [XmlIgnore]
    public bool CanPlay { get; set; }

    private Single completedRadio;

    [XmlIgnore]
    public Single CompletedRadio
    {
        get
        {
            // The ratio is the share of puzzles with a positive time. For example, 3 solved out of
            // 12 gives 0.25. An empty pack divides 0 by 0 and gives NaN.
            int count = 0;
            foreach (var puzzle in Puzzles)
            {
                count += puzzle.Time > 0 ? 1 : 0;
            }
            this.completedRadio = (float)count / this.Puzzles.Count;
            return this.completedRadio;

        }
        set
        {
            if (value >= 0)
            {
                this.completedRadio = value;
            }
        }
    }

    [XmlAttribute]
    public String Name { get; set; }

    private List<Puzzle> puzzles;

    /// <summary>
    /// There is no setter, so XmlSerializer adds the loaded puzzles into the list that the
    /// constructor created.
    /// </summary>
    [XmlArray, XmlArrayItem(type: typeof(Puzzle), ElementName = "Puzzle")]
    public List<Puzzle> Puzzles
    {
        get
        {
            return puzzles;
        }
    }

    public void AddPuzzle(Puzzle puzzle)
    {
        Puzzles.Add(puzzle);
    }

    public int GetSize()
    {
        return Puzzles.Count;
    }
}
