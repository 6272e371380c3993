/// <summary>
/// Language of the word search packs; stored as its int value under "puzzle_language".
/// </summary>
public enum PuzzleLanguage
{
    English = 0,
    French = 1,
    Korean = 2
}
