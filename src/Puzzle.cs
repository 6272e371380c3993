/*
 * One puzzle: a name, its word list and the player's best time. Only positive times are stored,
 * and storing one also marks the puzzle playable.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

public class Puzzle {
	private int time = 0;
	private List<string> words  = null;

	public Puzzle(string name)
	{
		this.Name = name;
		words = new List<string>();
	}

	/// <summary>
	/// This constructor leaves words null; XmlSerializer uses it when loading player data.
	/// </summary>
	public Puzzle()
	{

	}

	[XmlIgnore]
	public bool CanPlay { get; set; }

	public void addWord (string word)
	{
		words.Add(word);
	}

	public string Name { get; set; }

	public int Time 
		{ 
		get 
		{
			return time;
		}
		
		set
		{
			// A value of 0 or below leaves both the time and CanPlay unchanged.
			if (value > 0) {
				time = value;
				CanPlay = true;
			}
			
		}
		} 

 	[XmlArray]
    [XmlArrayItem(ElementName="Word", Type= typeof(string))]
	public List<string> Words { 

		get 
		{
			return words;
		}
		
		set
		{
			words = value;
		}
		} 
}
