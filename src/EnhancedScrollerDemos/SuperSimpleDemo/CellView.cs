/*
 * Fills one scroller row with up to GlobalValues.numberofCellsperRow slots, mapping each slot to a
 * collection index and then to an ad or a content image. SetData reads the row number from
 * Data.someText and sets each slot's parent object, sprite, tick and percentage label. Sprites
 * load from Resources by number; ad remapping and progress come from PlayerPrefs.
 */
using UnityEngine.UI;
using UnityEngine;
using System;

namespace EnhancedScrollerDemos.SuperSimpleDemo
{
    
	public class CellView : EnhancedUI.EnhancedScroller.EnhancedScrollerCellView
	{
        /// <summary>
        /// Indexed by slot, so each array needs at least numberofCellsperRow entries.
        /// </summary>
        public Image[] userImage;
        public Image[] tickImage;
        public Text[] percent;
        private int index;
		public void SetData(Data data)
		{

            for (int counter=0; counter<GlobalValues.numberofCellsperRow;counter++)
            {
                // The row number in someText times the cells per row plus the slot gives the
                // collection index, so with two a row, row 3, slot 1 is index 7. Text that is not a
                // number throws here.
                int dataIdx = Convert.ToInt32(data.someText) * GlobalValues.numberofCellsperRow + counter;
              
                // Slots past the last cell in a partial final row are hidden.
                if (dataIdx < GlobalValues.totalCells)
                {

                    userImage[counter].transform.parent.gameObject.SetActive(true);
                    // Every adsOffset-th index is an ad, including index 0; with an offset of 5,
                    // indices 0, 5 and 10 are ads.
                    if ((dataIdx) % GlobalValues.adsOffset == 0)
                    {
                        userImage[counter].transform.parent.gameObject.tag = "Ads";
                        int imageidx = dataIdx / GlobalValues.adsOffset;
                       userImage[counter].transform.parent.gameObject.name = imageidx.ToString();
                        // A saved "Ads" value can swap in a different ad sprite, defaulting to the
                        // ad's own number.
                        userImage[counter].sprite = Resources.Load("ads/"+PlayerPrefs.GetInt("Ads"+imageidx,imageidx).ToString(),typeof(Sprite)) as Sprite;
                        tickImage[counter].gameObject.SetActive(false);
                        percent[counter].gameObject.SetActive(false);
                    }
                    else
                    {
                      
                        // Subtracts the ads up to this index, so with an offset of 5, index 7
                        // gives image 5.
                        int imageidx = dataIdx - (dataIdx / GlobalValues.adsOffset) - 1;
                        userImage[counter].transform.parent.gameObject.name = imageidx.ToString();
                        userImage[counter].transform.parent.gameObject.tag = "Untagged";
                        userImage[counter].sprite = Resources.Load("Images/" + imageidx.ToString(), typeof(Sprite)) as Sprite;
                        float dec = PlayerPrefs.GetFloat("percentage" + imageidx, 0f);
                        int per = (int)dec;
                        // Only exactly 100 counts as complete and shows the tick.
                        if (PlayerPrefs.GetFloat("percentage" + imageidx, 0) == 100)
                        {
                            percent[counter].gameObject.SetActive(false);


                            tickImage[counter].gameObject.SetActive(true);
                        }
                        else
                        {
                            tickImage[counter].gameObject.SetActive(false);
                         

                            percent[counter].gameObject.SetActive(true);
                            // Whole values drop the decimals, while 42.5 shows as "42.50%".
                            if (dec == per)
                            {
                                percent[counter].text = (per.ToString() + "%");
                            }
                            else
                            {
                                percent[counter].text = dec.ToString("F2") + "%";
                            }
                        }
                    }

                }
                else
                {
                    userImage[counter].transform.parent.gameObject.SetActive(false);
                }
            }
		}
	}
}
