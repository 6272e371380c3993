using System.Collections;
using System.Collections.Generic;
using System;
/// <summary>
/// produce the point in two points straight line.
/// </summary>
public abstract class CharLine : IEnumerator<Point>
{
    /// <summary> the end char point </summary>
    protected Point mPoint;
    /// <summary> the start char point </summary>
    private readonly Point mStart;
    /// <summary> the index of the current point </summary>
    private int mIndex = -1;
    /// <summary> the gap of the points. </summary>
    private readonly int mGap;
    /// <summary> the next point </summary>
    protected abstract void nextPoint();

    /// <summary>
    /// The step count is the larger axis distance, which is right for straight and 45-degree lines.
    /// From (2,3) to (6,7) that is 4 steps and 5 points.
    /// </summary>
    protected CharLine(Point start, Point end)
    {
        this.mPoint = new Point(start.x, start.y);
        this.mStart = this.mPoint;
        this.mGap = Math.Max(Math.Abs(end.x - start.x), Math.Abs(end.y - start.y));
    }

    /// <summary>
    /// Returns a copy so callers cannot move the walker's internal point.
    /// </summary>
    public Point Current
    {
        get
        {
            return new Point(mPoint);
        }
        private set
        {

        }
    }

    object IEnumerator.Current
    {
        get { return Current; }
    }

    private void nextIndex()
    {
        mIndex++;
    }

    /// <summary>
    /// produce the word soup char line points direction
    /// </summary>
    /// <param name="start">the start char point</param>
    /// <param name="end">the end char point</param>
    /// <param name="direction">the direction</param>
    /// <returns>the points of two words</returns>
    public static CharLine newInstance(Point start, Point end, int direction)
    {
        // Direction codes: 1 east, 2 south, 3 west, 4 north, 5 southeast, 6 northeast, 7
        // southwest, 8 northwest. Any other code returns null.
        switch (direction)
        {
            case 4:
                return new NorthCharLine(start, end);
            case 2:
                return new SouthCharLine(start, end);
            case 1:
                return new EastCharLine(start, end);
            case 3:
                return new WestCharLine(start, end);
            case 8:
                return new NorthwestCharLine(start, end);
            case 7:
                return new SouthwestCharLine(start, end);
            case 6:
                return new NortheastCharLine(start, end);
            case 5:
                return new SoutheastCharLine(start, end);
            default:
                return null;
        }
    }

    /// <summary>
    /// The first MoveNext yields the start point without moving, and each later call advances one
    /// cell, so a line of gap g yields g + 1 points.
    /// </summary>
    public bool MoveNext()
    {
        bool result = mIndex < mGap;
        if (result)
        {
            if (mIndex == -1)
            {
                nextIndex();
            }
            else
            {
                nextPoint();
                nextIndex();
            }
        }

        return result;
    }

    /// <summary>
    /// Reset rewinds the index and moves the point back to the start, so a reused walker walks
    /// the same line again.
    /// </summary>
    public void Reset()
    {
        mIndex = -1;
        mPoint = mStart;
    }

    public void Dispose()
    { 

    }
}

/// <summary>
/// east char line 
/// </summary>
class EastCharLine : CharLine
{

    public EastCharLine(Point start, Point end) : base(start, end)
    {
    }

    protected override void nextPoint()
    {
        mPoint.offset(1, 0);
    }
}

/// <summary>
/// west char line 
/// </summary>
class WestCharLine : CharLine
{

    public WestCharLine(Point start, Point end) : base(start, end)
    {
    }

    protected override void nextPoint()
    {
        mPoint.offset(-1, 0);
    }
}

/// <summary>
/// north char line 
/// </summary>
class NorthCharLine : CharLine
{

    public NorthCharLine(Point start, Point end) : base(start, end)
    {
    }

    protected override void nextPoint()
    {
        mPoint.offset(0, -1);
    }
}

/// <summary>
/// south char line 
/// </summary>
class SouthCharLine : CharLine
{

    public SouthCharLine(Point start, Point end) : base(start, end)
    {
    }

    protected override void nextPoint()
    {
        mPoint.offset(0, 1);
    }
}

/// <summary>
/// northeast char line 
/// </summary>
class NortheastCharLine : CharLine
{

    public NortheastCharLine(Point start, Point end) : base(start, end)
    {
    }

    protected override void nextPoint()
    {
        mPoint.offset(1, -1);
    }
}

/// <summary>
/// northwest char line 
/// </summary>
class NorthwestCharLine : CharLine
{

    public NorthwestCharLine(Point start, Point end) : base(start, end)
    {
    }

    protected override void nextPoint()
    {
        mPoint.offset(-1, -1);
    }
}

/// <summary>
/// southeast char line 
/// </summary>
class SoutheastCharLine : CharLine
{

    public SoutheastCharLine(Point start, Point end) : base(start, end)
    {
    }

    protected override void nextPoint()
    {
        mPoint.offset(1, 1);
    }
}

/// <summary>
/// southwest char line 
/// </summary>
class SouthwestCharLine : CharLine
{

    public SouthwestCharLine(Point start, Point end) : base(start, end)
    {
    }

    protected override void nextPoint()
    {
        mPoint.offset(-1, 1);
    }
}

/// <summary>
/// the store chars
/// </summary>
public class CharacterStore
{

    public static readonly char[] en ={
        'A','B','C','D','E','F','G','H','I','J','K',
        'L','M','N','O','P','Q','R','S','T','U','V',
        'W','X','Y','Z'};

    public static readonly char[] fr ={
        'A','B','C','D','E','F','G','H','I','J','K','L','M',
        'N','O','P','Q','R','S','T','U','V','W','X','Y','Z','À','Â','Ç','É','È','Ê','Ë','Î',
        'Ï','Ô','Û','Ù','Ü','Ÿ'};

    public static readonly char[] kr ={
        '가','각','간','갈','감','갑','강','개','객','갤','거','건','검','겁','게','겐','겨',
        '격','견','결','겸','경','계','고','곡','곤','골','공','과','곽','관','광','괴','교',
        '구','국','군','굴','굽','궁','권','궤','귀','귄','균','그','극','근','글','금','급',
        '기','길','깊','까','깜','꺼','꼬','꼭','꼴','꽃','꾸','꾼','낌','나','낙','난','날',
        '남','내','냉','냐','냥','너','널','넛','네','넥','넷','념','노','녹','논','놀','농',
        '높','뇌','뇨','누','눈','뉴','느','는','늘','능','니','닉','닌','닐','님','닝','다',
        '닥','단','달','담','답','당','대','댄','더','덕','던','덜','데','덴','델','도','독',
        '돌','동','된','두','듀','드','득','들','듬','등','디','딜','떠','뛰','라','락','란',
        '랄','람','랍','랑','래','랜','램','랭','략','량','러','럭','런','럽','럿','레','렉',
        '렌','렐','렛','려','력','렬','렵','령','례','로','록','론','롤','롬','뢰','료','룡',
        '루','룩','룬','룰','류','륙','률','르','른','를','름','릇','리','릭','린','릴','림',
        '립','링','마','막','만','말','맛','망','매','맥','맨','맷','맹','머','먼','멀','멍',
        '메','멕','멘','멜','멧','면','멸','명','모','목','몬','몰','몽','묘','무','문','물',
        '뮌','뮤','뮬','믈','미','믹','민','믿','밀','밈','바','박','반','받','발','방','배',
        '백','밴','밸','버','번','벌','범','법','벙','베','벤','벨','벼','벽','변','별','병',
        '보','복','본','볼','봉','부','북','분','불','붕','브','블','비','빅','빈','빙','빵',
        '쁨','사','산','살','삽','상','새','색','생','섀','서','석','선','설','섬','섯','성',
        '세','센','셀','셈','셔','션','소','속','손','송','솥','쇄','쇠','수','숙','순','술',
        '숨','숭','쉬','쉼','쉽','슈','스','슨','슬','습','승','시','식','신','실','심','십',
        '싱','쌍','썹','쓰','아','악','안','알','암','압','앙','앞','애','액','앨','앵','야',
        '약','얀','얄','얇','양','어','억','언','얼','엄','업','없','엌','에','엔','엘','여',
        '역','연','열','염','영','예','오','옥','온','올','옵','옹','와','완','왕','외','요',
        '욕','용','우','운','울','움','웃','웅','워','원','웨','위','유','육','윤','율','융',
        '은','음','응','의','이','익','인','일','임','입','잉','자','작','잔','잖','잠','잡',
        '장','재','쟁','저','적','전','절','점','접','젓','정','제','젝','젤','조','족','존',
        '졸','종','좋','좌','죄','주','죽','준','중','즈','즐','증','지','직','진','질','짐',
        '집','짓','징','짜','짝','찌','차','착','찬','찰','참','창','찾','채','책','챔','처',
        '천','철','첩','청','체','첼','초','촉','촛','총','촬','최','추','축','출','충','췌',
        '취','츠','측','치','칙','친','칠','침','칭','카','칼','캄','캐','캔','캠','캡','커',
        '컨','컴','케','켓','코','콕','콘','콜','콧','콰','쾌','쾰','쿄','쿠','쿨','퀴','큐',
        '크','큰','클','키','킬','타','탁','탄','탈','탐','탑','탕','태','택','탱','터','턴',
        '털','테','텐','토','톡','톤','톱','통','퇴','투','퉁','튀','트','특','튼','틀','티',
        '틱','틴','틸','팅','파','팍','판','팔','패','팩','팬','팽','퍼','펑','페','펜','펫',
        '펭','편','평','폐','포','폭','폴','표','풀','품','풍','퓨','프','플','픔','피','픽',
        '핀','필','핍','핑','하','학','한','할','함','합','항','해','행','향','허','헌','험',
        '헛','헝','헤','헨','헬','현','혈','협','형','혜','호','혹','혼','홀','홍','화','확',
        '환','활','황','횃','회','획','효','후','휘','휴','흐','흡','희','히', };
}

/// <summary>
/// create the challenge for the game 
///  . generate the word soup words
///  . set the words to the words soup
///  . fill the empty name with the random char 
/// </summary>
public class GameGenerator
{

    /// <summary> the chars num of the word soup.</summary>
    private static readonly int NUM = 11;

    /// <summary>
    /// The words array holds this many entries, or the whole word list when that is longer.
    /// </summary>
    private static readonly int MAX_WORDS = 200;

    private static readonly int MAX_WORD_LEN = 15;

    /// <summary>
    /// Sized together with AnswerPosition, which holds exactly 8 rows. Raising one without the
    /// other overruns the rows.
    /// </summary>
    private static readonly int NEED_TO_FOUND = 8;

    private static readonly int MAX_TRY_COUNT = 1000;

    private char[][] words;
    private int[] used;
    private int[,] mDirections;
    private int answerCount;
    /// <summary>
    /// Static and set by init, so init must run for the right language before any grid is filled.
    /// </summary>
    private static int size;
    private static char[] store;


    private Dictionary<string, int[]> answerWordPositionMap = new Dictionary<string, int[]>();

    public char[,] GameChars
    {
        get;
        private set;
    }

    public List<string> AnswerWords
    {
        get;
        private set;
    }
    private List<string> answerWordsBackUp
    {
        get;
        set;
    }

    /// <summary>
    /// store:start x,start y,end x,end y
    /// </summary>
    public int[][] AnswerPosition
    {
        get;
        private set;
    }


    /// <summary>
    /// generator the answer words and the fill the chars which are not in anwser words.
    /// </summary>
    public void GenerateGameWords(List<string> puzzles)
    {

        int wordCount = 0;

        this.words = new char[Math.Max(MAX_WORDS, puzzles.Count)][];
        this.used = new int[Math.Max(MAX_WORDS, puzzles.Count)];
        this.mDirections = new int[,]{
                {1,0},{0,1},{1,1},{1,-1},{-1,0},{0,-1},{-1,-1},{-1,1}
        };


        this.GameChars = new char[NUM, NUM];
        this.AnswerWords = new List<string>();
        this.answerCount = 0;
        this.answerWordPositionMap.Clear();
        AnswerPosition = new int[][]{
                new int[4],new int[4],new int[4],new int[4]
                ,new int[4],new int[4],new int[4],new int[4]
        };
        foreach(var word in puzzles)
        {
            // Words of 15 or more letters, or with a space, are skipped because they cannot fit or
            // be traced in an 11-wide grid. A word already taken is skipped, so no answer repeats.
            if (word.Length >= MAX_WORD_LEN || word.Contains(" ") || Array.Exists(words, w => w != null && new String(w) == word))
            { 
                continue;
            }
            words[wordCount] = word.ToCharArray();
            wordCount++;
        }

        //定义找8个词 不够 最多尝试1000次
        for (int i = 0, j = 0; i < NEED_TO_FOUND && j < MAX_TRY_COUNT; j++)
        {
            int count = 0;
            int c = RandomUtil.getInt(wordCount);

            // Probes forward from a random pick until it finds an unused word. The 50 * wordCount
            // guard only stops the probe once no entry is 0. If every word is used or failed, c
            // keeps a used index and no word is left to place.
            while (used[c] > 0)
            {
                count++;
                //随机一堆 如果随满了 找到首次的值
                if (count > 50 * wordCount)
                {
                    bool stop = true;
                    for (int index = 0; index < wordCount; index++)
                    {
                        if (used[index] == 0)
                        {
                            stop = false;
                            break;
                        }
                    }
                    if (stop)
                    {
                        break;
                    }
                }
                c = (c + 1) % wordCount;
            }
            if (used[c] > 0)
            {
                break;
            }

            //放值 失败就置为-1！！不然找不到字 怎么通关
            if (placeWord(c) > 0)
            {
                i++;
                this.used[c] = 1;
            }
            else
            {
                this.used[c] = -1;
            }

        }


        //填充数组 初始化字母
        for (int i = 0; i < NUM; i++)
        {
            for (int j = 0; j < NUM; j++)
            {
                // Cells that no word claimed are still '\0' and get a random filler letter. Cells
                // that words claimed keep their letters.
                if (this.GameChars[i, j] == '\0')
                {
                    wrapEmptyCharacter(i, j);
                }
            }
        }

        this.answerWordsBackUp = new List<string>();
        for (int i = 0; i < AnswerWords.Count; i++)
        {
            var word = AnswerWords[i];
            // Keeps the full answer list apart from AnswerWords, so TotalWordCount stays fixed
            // while AnswerWords shrinks as words are found.
            answerWordsBackUp.Add((string)word.Clone());

            //add the word position
            answerWordPositionMap.Add(word, AnswerPosition[i]);
        }
    }

    /// <summary>
    /// 游戏中词的总个数
    /// </summary>
    public int TotalWordCount
    {
        get
        {
            return answerWordsBackUp.Count;
        }
    }

    public int FoundWordCount
    {
        get
        {
            // Assumes found words are removed from AnswerWords. With 8 words and 3 removed, this
            // returns 5.
            return TotalWordCount - AnswerWords.Count;
        }
    }

    public int[] GetAnswerPosition(string word)
    {
        int[] result;
        this.answerWordPositionMap.TryGetValue(word, out result);
        return result;
    }

    /// <summary>
    /// 放词到四周 比如 AND 放到周围。在不越界 -，没有其他词的前提下
    /// </summary>
    private int placeWord(int word)
    {
        // Marks which of the 8 directions have been tried, so each one is tried at most once.
        int[] tried = new int[8];
        int startDir, direction, x, y;
        startDir = direction = RandomUtil.getStartDir(8);
        do//--- 8个方向
        {
            if (tried[direction] == 0)
            {
                tried[direction] = 1;
                var ytmp = y = RandomUtil.getY(NUM);
                // Scans every cell starting from a random row and column and wrapping round, so it
                // reports failure only after all 11 x 11 starts in every direction.
                do
                {
                    var xtmp = x = RandomUtil.getX(NUM);
                    do
                    {
                        // The first call with place 0 only checks. The second call writes, so a
                        // partial failure never leaves stray letters in the grid.
                        if (tryTo(x, y, direction, word, 0) > 0)
                        {
                            tryTo(x, y, direction, word, 1);
                            this.used[word] = 1;
                            return 1;//放成功了 返回
                        }
                        x = (x + 1) % NUM;
                    } while (x != xtmp);
                    y = (y + 1) % NUM;
                } while (y != ytmp);
            }
            direction = (direction + 1) % 8;
        } while (direction != startDir);
        this.used[word] = -1;
        return 0;//放词失败
    }

    /// <summary>
    /// 放词到 answerWord 四周 比如 AND 放到周围。 在不越界 -，没有其他词的前提下
    /// </summary>
    /// <param name="x">zuobiao</param>
    /// <param name="y">zuobiao</param>
    /// <param name="direction">方向</param>
    private int tryTo(int x, int y, int direction, int word, int place)
    {

        int length = words[word].GetLength(0);

        // These bounds keep the whole word inside the grid. With length 5 going east, x may be at
        // most 6, because 5 + 6 = 11.
        if (mDirections[direction, 0] == 1 && length + x > NUM)
        {
            return 0;
        }
        if (mDirections[direction, 0] == -1 && length - 1 > x)
        {
            return 0;
        }
        if (mDirections[direction, 1] == 1 && length + y > NUM)
        {
            return 0;
        }
        if (mDirections[direction, 1] == -1 && length - 1 > y)
        {
            return 0;
        }

        for (int i = 0; i < length; i++)
        {
            // A cell may be shared only when it already holds the same letter, which lets crossing
            // words overlap on a common letter.
            if ((GameChars[x, y] != '\0') && (GameChars[x, y] != words[word][i]))
            {
                return 0;
            }
            if (place > 0)
            {
                GameChars[x, y] = words[word][i];
                if (i == 0)
                {
                    AnswerPosition[answerCount][0] = x;
                    AnswerPosition[answerCount][1] = y;
                }
                // The first letter of a one-letter word is also its last.
                if (length - 1 == i)
                {
                    AnswerPosition[answerCount][2] = x;
                    AnswerPosition[answerCount][3] = y;

                    // answerCount advances only on the last letter, so each placed word fills
                    // exactly one AnswerPosition row.
                    answerCount++;
                    AnswerWords.Add(new String(words[word]));
                }
            }
            x += mDirections[direction, 0];
            y += mDirections[direction, 1];
        }
        return 1;
    }

    private void wrapEmptyCharacter(int i, int j)
    {
        GameChars[i, j] = store[RandomUtil.getTmp(size)];
    }


    public static void init(PuzzleLanguage language)
    {
        switch (language)
        {
            case PuzzleLanguage.English:
                store = CharacterStore.en;
                break;
            case PuzzleLanguage.French:
                store = CharacterStore.fr;
                break;
            case PuzzleLanguage.Korean:
                store = CharacterStore.kr;
                break;
        }
        size = store.Length;
    }
}

public class RandomUtil
{

    private static int seed = 0;
    private static int sIntTemp = 0;
    private static int sStartTemp = 0;
    private static int sTemp = 0;
    private static int sXTemp = 0;
    private static int sYTemp = 0;

    public static int getInt(int src)
    {
        // seed is wrapped past 65535 so that seed++ never overflows.
        if (seed > 65535)
        {
            seed = 0;
        }

        Random random = newRandom();
        int intValue = random.Next(0, src);

        // Re-draws any value equal to the previous result, so two calls in a row never return the
        // same number, unless src 1 leaves no other number.
        while (src > 1 && intValue == sIntTemp)
        {
            intValue = random.Next(0, src);
        }

        sIntTemp = intValue;
        return intValue;
    }

    public static int getStartDir(int src)
    {
        if (seed > 65535)
        {
            seed = 0;
        }
        seed += 10;

        Random random = newRandom();
        int intValue = random.Next(0, src);

        // Also rejects a value 4 away from the last, which in the mDirections table is the
        // opposite direction. A new start direction is never the same as or opposite to the
        // previous one.
        while (intValue == sStartTemp || Math.Abs(intValue - sStartTemp) == 4)
        {
            intValue = random.Next(0, src);
        }

        sStartTemp = intValue;
        return intValue;
    }

    public static int getTmp(int src)
    {
        if (seed > 65535)
        {
            seed = 0;
        }

        Random random = newRandom();
        int intValue = random.Next(src);

        while (intValue == sTemp)
        {
            intValue = random.Next(src);
        }
        sTemp = intValue;
        return intValue;
    }

    public static int getX(int src)
    {
        if (seed > 65535)
        {
            seed = 0;
        }

        Random random = newRandom();
        int intValue = random.Next(src);

        while (intValue == sXTemp)
        {
            intValue = random.Next(src);
        }

        sXTemp = intValue;
        return intValue;
    }

    public static int getY(int src)
    {
        if (seed > 65535)
        {
            seed = 0;
        }

        Random random = newRandom();
        int intValue = random.Next(src);

        while (intValue == sYTemp)
        {
            intValue = random.Next(src);
        }

        sYTemp = intValue;

        return intValue;
    }

    //返回一个随机数
    private static Random newRandom()
    {
        return new Random(seed++ + randomSeed());
    }

    //获得随即的种子
    private static int randomSeed()
    {
        return new Random().Next(0, 1073741823);
    }
}
