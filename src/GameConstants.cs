/*
 * Static values shared across scenes: currentLevelPage starts at 1, the others at 0.
 */
using UnityEngine;

public class GameConstants
{
    public static int HouseNo;
    public static int doorNo;
    public static int currentLevelPage = 1;
}
