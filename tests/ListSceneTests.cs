/*
 * Builds the picture list scene and checks how GlobalValues.totalImages and numberofCellsperRow
 * lay pictures and ad slots into rows.
 */
using EnhancedScrollerDemos.SuperSimpleDemo;
using UnityEngine;
using Xunit;

public class ListSceneTests : SceneTest
{
    /// <summary>
    /// Runs one frame so the rows exist, then takes each row's CellView from the scroller's
    /// children in order.
    /// </summary>
    private static CellView[] Rows()
    {
        Controller list = Scenes.BuildList();
        Scenes.Frames(1);
        CellView[] rows = new CellView[list.scroller.transform.childCount];
        for (int i = 0; i < rows.Length; i++)
        {
            rows[i] = list.scroller.transform.GetChild(i).GetComponent<CellView>();
        }
        return rows;
    }

    private static GameObject Slot(CellView row, int slot)
    {
        // The parent of a slot's image holds the name and tag the tests check.
        return row.userImage[slot].transform.parent.gameObject;
    }

    [Fact]
    public void TheGridShowsAnAdEverySeventhSlotAndEachPictureWithItsProgress()
    {
        PlayerPrefs.SetFloat("percentage0", 100);
        PlayerPrefs.SetFloat("percentage1", 42);
        PlayerPrefs.SetFloat("percentage2", 99.5f);
        // An ad opens each group of seven slots, then six pictures: 30 pictures make 35 slots, 18
        // rows of two, slot 7 being ad 1 and slot 34 picture 29. At 100 a tick replaces the
        // percentage; 99.5 shows as 99.50% without one.
        CellView[] rows = Rows();
        Assert.Equal(18, rows.Length);
        Assert.Equal(("0", "Ads", "ads/0"), (Slot(rows[0], 0).name, Slot(rows[0], 0).tag, rows[0].userImage[0].sprite.name));
        Assert.Equal(("0", "Untagged", "Images/0"), (Slot(rows[0], 1).name, Slot(rows[0], 1).tag, rows[0].userImage[1].sprite.name));
        Assert.True(rows[0].tickImage[1].gameObject.activeSelf);
        Assert.False(rows[0].percent[1].gameObject.activeSelf);
        Assert.Equal("42%", rows[1].percent[0].text);
        Assert.Equal("99.50%", rows[1].percent[1].text);
        Assert.False(rows[1].tickImage[1].gameObject.activeSelf);
        Assert.Equal(("1", "Ads"), (Slot(rows[3], 1).name, Slot(rows[3], 1).tag));
        Assert.Equal(("6", "Images/6"), (Slot(rows[4], 0).name, rows[4].userImage[0].sprite.name));
        Assert.Equal(("29", "5", "Ads"), (Slot(rows[17], 0).name, Slot(rows[17], 1).name, Slot(rows[17], 1).tag));
    }

    [Fact]
    public void SlotsPastTheLastCellAreHidden()
    {
        GlobalValues.totalImages = 4;
        // 4 pictures plus one ad are 5 slots: 3 rows, the last cell hidden.
        CellView[] rows = Rows();
        Assert.Equal(3, rows.Length);
        Assert.True(Slot(rows[2], 0).activeSelf);
        Assert.False(Slot(rows[2], 1).activeSelf);
    }

    [Fact]
    public void ARowHoldsTheConfiguredNumberOfCells()
    {
        GlobalValues.totalImages = 4;
        GlobalValues.numberofCellsperRow = 3;
        // With three per row the same 5 slots fill 2 rows, ending with pictures 2 and 3 and a
        // hidden cell.
        CellView[] rows = Rows();
        Assert.Equal(2, rows.Length);
        Assert.Equal(("2", "3"), (Slot(rows[1], 0).name, Slot(rows[1], 1).name));
        Assert.False(Slot(rows[1], 2).activeSelf);
    }
}
