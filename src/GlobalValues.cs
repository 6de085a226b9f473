/*
 * Static values shared by every scene: ad settings, share text, the current image and progress
 * counters, plus the grid maths for the image list.
 */
using UnityEngine;

public class GlobalValues
{
    public static bool adsActive = false;
    public static int removeAds = 0;
    public static int rateUsCounter = 0;
    public static string bannerID1 = "YOUR_BANNER_AD_UNIT_ID";
    public static string bannerID2 = "YOUR_BANNER_AD_UNIT_ID";
    public static string interstitialID = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    public static string videoID = string.Empty;
    public static string message = "Connect , create meaning , make a difference , matter be missed";
    /// <summary>
    /// Cleared while the finish screen is shown; changeDotSize then stops the dots pulsing.
    /// </summary>
    public static bool canMove = true;
    public static int numberofCellsperRow = 2;
    /// <summary>
    /// Progress within the current image, reset by GameManagers on load and saved in PlayerPrefs.
    /// </summary>
    public static int connectedDotsInString = 0;
    public static int stringID = 0;
    public static int currentImage = 0;
    public static int totalImages = 30;
    public static int adsOffset = 7;
    public static bool isImageCompleted = true;
    public static string likeUs = "https://www.facebook.com/ExampleStudioPage/";
    public static string rateUs = "https://play.google.com/store/apps/details?id=" + Application.identifier;

    public static int adsCells, totalCells;

    public static int totalRows()
    {
        // Example with 30 images and adsOffset 7: temp = 30 + 4 + 1 = 35, adsCells = 6, totalCells
        // = 36, rows = ceil(36 / 2) = 18.
        int temp = totalImages + totalImages / adsOffset + 1;
        adsCells = temp / adsOffset + 1;
        totalCells = totalImages + adsCells;
        return Mathf.CeilToInt(totalCells / (numberofCellsperRow * 1f));
    }

}
