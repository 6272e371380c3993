/*
 * Classifies the step from one grid point to another as one of eight compass directions, or
 * INVALID when the step is neither straight nor an exact diagonal. Y grows downward here, so a
 * negative dy is NORTH.
 */
using UnityEngine;
/// <summary>
/// Focus direction
/// </summary>
public class Direction {

    public const int INVALID = 0;
    public const int EAST = 1;
    public const int SOUTH = 2;
    public const int WEST = 3;
    public const int NORTH = 4;
    public const int SOUTH_EAST = 5;
    public const int NORTH_EAST = 6;
    public const int SOUTH_WEST = 7;
    public const int NORTH_WEST = 8;

    /// <summary>
    /// Example: (2,5) to (4,3) gives dx=2 and dy=-2 with equal magnitudes, so NORTH_EAST. (2,5) to
    /// (5,3) gives dx=3 and dy=-2, matches no branch and stays INVALID. Equal points also return
    /// INVALID.
    /// </summary>
    public static  int getDirection(Point start, Point end) {
        int direction = Direction.INVALID;
        int dx = end.x - start.x;
        int dy = end.y - start.y;
        // The diagonal branches require equal magnitudes, so only 45-degree lines count as
        // diagonal.
        bool isEqFrac = System.Math.Abs(dx) == System.Math.Abs(dy);
        if (end.x - start.x == 0 && end.y - start.y <= -1) {
            direction = Direction.NORTH;
        } else if (dx >= 1 && dy <= -1 && isEqFrac) {
            direction = Direction.NORTH_EAST;
        } else if (dx >= 1 && dy == 0) {
            direction = Direction.EAST;
        } else if (dx >= 1 && dy >= 1 && isEqFrac) {
            direction = Direction.SOUTH_EAST;
        } else if (dx == 0 && dy >= 1) {
            direction = Direction.SOUTH;
        } else if (dx <= -1 && dy >= 1 && isEqFrac) {
            direction = Direction.SOUTH_WEST;
        } else if (dx <= -1 && dy == 0) {
            direction = Direction.WEST;
        } else if (dx <= -1 && dy <= -1 && isEqFrac) {
            direction = Direction.NORTH_WEST;
        } 

        return direction;
    }
}
