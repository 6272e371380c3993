/*
 * Holds the puzzle packs for one language at a time and stores the player's best times.
 * Init(language) either loads saved XML player data from the persistent data folder and recomputes
 * which puzzles are unlocked, or builds packs from the bundled comma-separated pack file.
 * saveBestTime and saveToFile write the whole pack list to the player data file named after
 * CurrentPuzzleLanguage, so Init must have run for the language being saved. transferGameData runs
 * once and pulls best times from Java code over JNI into each language's packs.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using System;
using System.Linq;
using UnityEngine;

public class GameModel : Singleton<GameModel>
{
    private const string GAME_PLAYERDATA_FILE_NAME = "playerData";

    public PuzzleLanguage CurrentPuzzleLanguage{get;set;}

    protected override GameModel Init()
    {
        PuzzlePackList = new List<PuzzlePack>();
        return this;
    }

    /// <summary>
    /// load data from jni
    /// </summary>
    public void transferGameData()
    {

        // The flag makes this a one-time migration. It is set only after all three languages are
        // processed, so an exception partway through leaves it unset and the next call tries
        // again.
        if (!PlayerPrefsPlus.GetBool("transferGameData", false))
        {
            Debug.Log("get UnityPlayer");
            AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject ajm = ajc.GetStatic<AndroidJavaObject>("currentActivity");

            AndroidJavaClass jc = new AndroidJavaClass("com.crazy.letter.wordsearch.model.GameModel");
            Debug.Log("GameModel");

            // The two arrays are parallel: index i pairs a Java-side file name with its language.
            string[] puzzlefilenameList ={ "puzzle_lang_en", "puzzle_lang_fr", "puzzle_lang_kr" };
            PuzzleLanguage[] puzzleLangs ={ PuzzleLanguage.English, PuzzleLanguage.French, PuzzleLanguage.Korean };
            for (int i = 0; i < puzzlefilenameList.Length; i++)
            {
                Debug.Log("readGameFromFile");
                Debug.Log("act" + (ajm != null));
                Debug.Log(puzzlefilenameList[i]);
                bool isFileExist = jc.CallStatic<bool>("isFileExist", ajm, puzzlefilenameList[i]);
                AndroidJavaObject gameEntity = null;
                if (isFileExist)
                {
                    gameEntity = jc.CallStatic<AndroidJavaObject>("readGameFromFile", ajm, puzzlefilenameList[i]);
                }

                Debug.Log("GameModel null"+(gameEntity==null));
                if (gameEntity != null)
                {
                    Debug.Log("GameModel not null");
                    // Init loads this language's packs and sets CurrentPuzzleLanguage, which
                    // saveToFile uses to choose its output file.
                    Init(puzzleLangs[i]);
                    AndroidJavaObject packList = gameEntity.Call<AndroidJavaObject>("getBestTimeList");

                    int packListSize = packList.Call<int>("size");
                    Debug.Log("packList not null "+packListSize + " PuzzlePackList:"+PuzzlePackList.Count);
                    // Times are copied by position: entry k of list j goes to puzzle k of pack j,
                    // and extra entries on either side are ignored.
                    for (int j = 0; j < packListSize && j < PuzzlePackList.Count; j++)
                    {
                        AndroidJavaObject timeList = packList.Call<AndroidJavaObject>("get", j);
                        int timeListSize = timeList.Call<int>("size");
                        for (int k = 0; k < timeListSize && k < PuzzlePackList[j].Puzzles.Count; k++)
                        {

                            String time = timeList.Call<string>("get", k);
                            Debug.Log("packList time " + time);
                            int gameTime = 0;
                            if (!string.IsNullOrEmpty(time))
                            {
                                try
                                {
                                    // An unparsable string leaves gameTime at 0. Because the Time
                                    // setter ignores 0, the puzzle keeps the time it already had.
                                    Int32.TryParse(time, out gameTime);
                                }
                                catch (FormatException e)
                                {
                                    Console.WriteLine(e.Message);
                                }
                                PuzzlePackList[j].Puzzles[k].Time = gameTime;
                            }
                           
                        }
                    }
                    
                    // Saving here means the next Init for this language reads player data instead
                    // of the bundled pack file.
                    saveToFile();
                }
                
            }
            
            PlayerPrefsPlus.SetBool("transferGameData", true);
        }
        
    }

    private void saveToFile()
    {
        // Rewrites the whole player data file for the current language with every pack.
        string filepath = getPlayerDataFilePath(getPuzzleFileName(CurrentPuzzleLanguage));
        XmlSerializer serializer = new XmlSerializer(typeof(WordSearch));
        TextWriter writer = new StreamWriter(filepath);
        using (writer)
        {
            WordSearch wordSearch = new WordSearch();
            wordSearch.PuzzlePacks = PuzzlePackList;
            serializer.Serialize(writer, wordSearch);
            writer.Close();
        }
    }
    

    public List<Puzzle> GetPuzzles(string packName)
    {
        List<Puzzle> puzzleList = null;
        foreach (var pack in PuzzlePackList)
        {
            // Returns the first pack whose name matches, or null when none matches.
            if (pack.Name.Equals(packName))
            {
                puzzleList = pack.Puzzles;
                break;
            }
        }
        return puzzleList;
    }

    /// <summary>
    /// Steps through puzzles in order and wraps around at the end. With two packs of 3 puzzles,
    /// (0,2) becomes (1,0) and (1,2) becomes (0,0).
    /// </summary>
    internal void GetNextPuzzle(ref int groupIndex, ref int childIndex)
    {
        if (childIndex >= PuzzlePackList[groupIndex].Puzzles.Count - 1)
        {
            if (groupIndex >= PuzzlePackList.Count - 1)
            {
                groupIndex = 0;
                childIndex = 0;
            }
            else
            {
                groupIndex++;
                childIndex = 0;
            }
        }
        else
        {
            childIndex++;
        }
    }

    public void Init(List<string> puzzlePackStringList)
    {
        PuzzlePack pack = null;

        foreach (var puzzleString in puzzlePackStringList)
        {
			// Each line is comma-separated: field 0 is the pack name, field 1 the puzzle name,
			// field 2 is skipped, and the words start at field 3. For example,
			// "Animals,Cat,x,CAT,DOG" gives pack Animals and puzzle Cat with words CAT and DOG.
			var puzzleProperty = puzzleString.Split(new char[]{','});
			var packName = puzzleProperty[0];
			var word = puzzleProperty[1];
			Puzzle puzzle = new Puzzle(word);
			for(int i = 3; i < puzzleProperty.Length; i++){
				puzzle.addWord(puzzleProperty[i]);
			}

            // Packs are built from runs of consecutive lines that share a name. If a name appears
            // again after a different one, a second pack with that name is started.
            if (pack == null || !packName.Equals(pack.Name))
            {
                if (pack != null)
                {
                    PuzzlePackList.Add(pack);
                }

                pack = new PuzzlePack();
                pack.Name = packName;
            }

            pack.AddPuzzle(puzzle);
        }

        // The loop adds a pack only when the next one starts, so the last pack is added here. These
        // lines throw when there are no lines at all.
        PuzzlePackList.Add(pack);
        // With fresh data, only the first puzzle of the first pack starts out playable.
        PuzzlePackList[0].CanPlay = true;
        PuzzlePackList[0].Puzzles[0].CanPlay = true;
    }

    internal int GetBestTime(int groupIndex, int childIndex)
    {
        return Singleton<GameModel>.Instance.PuzzlePackList[groupIndex].Puzzles[childIndex].Time;
    }
    internal List<string> GetPuzzles(int groupIndex, int childIndex)
    {
        return Singleton<GameModel>.Instance.PuzzlePackList[groupIndex].Puzzles[childIndex].Words;
    }

    public List<PuzzlePack> PuzzlePackList { get; set; }

    public void Init(PuzzleLanguage language)
    {
        CurrentPuzzleLanguage = language;
        string filename = getPuzzleFileName(language);
        // The list is cleared first. In the file branch it is then replaced outright by the
        // deserialized list.
        PuzzlePackList.Clear();
        if (playerDataFileExist(filename))
        {
            // CanPlay is not serialized, so it has to be rebuilt from the loaded times.
            PuzzlePackList = getPlayerData(filename).PuzzlePacks;
            updateRunTimeData();
        }
        else
        {
            this.Init(getPuzzlePacks(filename));
        }
    }

    private string getPuzzleFileName(PuzzleLanguage language)
    {
		Dictionary<PuzzleLanguage,string> puzzlefilename = new Dictionary<PuzzleLanguage, string>();
		puzzlefilename.Add(PuzzleLanguage.English, "puzzle_en.pack");
		puzzlefilename.Add(PuzzleLanguage.French, "puzzle_fr.pack");
		puzzlefilename.Add(PuzzleLanguage.Korean, "puzzle_kr.pack");
        string filename = "puzzle_en.pack";
		puzzlefilename.TryGetValue(language, out filename);

        return filename;
    }

    private List<string> getPuzzlePacks(string filename)
    {
        // Bundled packs are read from the puzzles folder under streaming assets, for example
        // puzzles/puzzle_en.pack.
        string assetFileName = Path.Combine(Application.streamingAssetsPath, String.Format("puzzles/{0}", filename));
        return ReadAssetFile(assetFileName);
    }

    private List<string> ReadAssetFile(string filePath)
    {
        if (filePath.Contains("://"))
        {
            var www = new WWW(filePath);
            while (!www.isDone) { }
            var lines = new List<string>();
            using (StreamReader sr = new StreamReader(new MemoryStream(www.bytes)))
            {
                while (!sr.EndOfStream)
                {
                    lines.Add(sr.ReadLine());
                }
            }

            return lines;
        }

        return System.IO.File.ReadAllLines(filePath).ToList();
    }

    private WordSearch getPlayerData(string filename)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(WordSearch));
        FileStream stream = new FileStream(getPlayerDataFilePath(filename), FileMode.Open);
        using (stream)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            // With a null resolver, the reader does not fetch external resources referenced from
            // the XML.
            settings.XmlResolver = null;
            using (XmlReader reader = XmlReader.Create(stream, settings))
            {
                return (WordSearch)serializer.Deserialize(reader);
            }
        }
    }

    private void updateRunTimeData()
    {
        // Unlocks packs and puzzles in order, up to and including the first puzzle that has no
        // positive time, and then stops. For example, with pack 0 times [5, 0, 7], pack 0 and its
        // puzzles 0 and 1 become playable and no later pack is touched.
        foreach (var pack in PuzzlePackList)
        {
            bool foundUnsolved = false;
            foreach (var puzzle in pack.Puzzles)
            {
            pack.CanPlay = true;
                puzzle.CanPlay = true;
                if (puzzle.Time <= 0)
                {
                    foundUnsolved = true;
                    break;
                }
            }
            if (foundUnsolved)
            {
                break;
            }
        }
    }

    private bool playerDataFileExist(string filename)
    {
        return File.Exists(getPlayerDataFilePath(filename));
    }

    private string getPlayerDataFilePath(string filename)
    {
        // For English, this gives playerData_puzzle_en.pack in the persistent data folder.
        return Path.Combine(Application.persistentDataPath, String.Format("{0}_{1}", GAME_PLAYERDATA_FILE_NAME, filename));
    }

    internal void saveBestTime(int groupIndex, int childIndex, int gameTime)
    {
        // A zero or negative gameTime is ignored by the Time setter. The unlock state is
        // recomputed before the file is rewritten, the same way saveToFile does it.
        PuzzlePackList[groupIndex].Puzzles[childIndex].Time = gameTime;
        updateRunTimeData();
        string filepath = getPlayerDataFilePath(getPuzzleFileName(CurrentPuzzleLanguage));
        XmlSerializer serializer = new XmlSerializer(typeof(WordSearch));
        TextWriter writer = new StreamWriter(filepath);
        using (writer)
        {
            WordSearch wordSearch = new WordSearch();
            wordSearch.PuzzlePacks = PuzzlePackList;
            serializer.Serialize(writer, wordSearch);
            writer.Close();
        }
    }
}
