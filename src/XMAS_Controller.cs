/*
 * Hands out gift-box slots under the tree and chooses which present each box holds.
 * ReturnNextAvailableGiftBox scans BoxList in order for the first XMAS_Present whose isAvailable
 * flag is set, counts it with CheckBoxAvailable(true) and returns it.
 * XMAS_Present.RemoveGiftFromTree later calls CheckBoxAvailable(false) to give the slot back.
 * boxCounter and allBoxesUsed are kept in step only by CheckBoxAvailable, which also refreshes the
 * timer button on every change. SelectNextGift draws a random index into PresentList that avoids
 * the last five picks, or as many as the list can spare; XMAS_Present.UnWrapGift calls it and then
 * reads nextPresent, so the two must run in that order.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class XMAS_Controller : MonoBehaviour
{
    public XMAS_PresentButton_AdView AdButton;
    /// <summary>
    /// Its UpdateScreen is called after every change to boxCounter, so the button can react to
    /// allBoxesUsed.
    /// </summary>
    public XMAS_PresentButton_Free TimerButton;

    /// <summary>
    /// Set only by CheckBoxAvailable, true once boxCounter reaches BoxList.Count; while true,
    /// ReturnNextAvailableGiftBox returns null without looking at any box.
    /// </summary>
    public bool allBoxesUsed;

    //  This is a counter to show how many boxes have been revealed. It will tell is if no more boxes are available.
    public int boxCounter; 

    [Header("Gift Boxes")]

    //  This is the list of gift boxes, all the gift boxes should be added as an element in this list. 
    public List<GameObject> BoxList;

    //  When a gift box is called for, this is it is placed in the box
    GameObject NextAvailableBox;

    [Header("Presents")]

    public int giftCounter;
    /// <summary>
    /// Present prefabs; nextPresent is an index into this list, and XMAS_Present.UnWrapGift
    /// instantiates the entry it points at.
    /// </summary>
    public List<GameObject> PresentList;
    /// <summary>
    /// Keys 1 to 5 hold the five most recent picks, key 1 the newest. The starting value 1000 is
    /// never an index Random.Range can return for a list shorter than 1001 entries, so no present
    /// is excluded at first. Being static, this history is shared by every controller and survives
    /// scene loads.
    /// </summary>
    public static Dictionary <int,int> LastFiveGifts = new Dictionary<int, int>()
    {
        { 1, 1000 },
        { 2,1000 },
        { 3,1000 },
        { 4,1000 },
        { 5,1000 }
    };
    /// <summary>
    /// Written by SelectNextGift; read straight afterwards by XMAS_Present.UnWrapGift.
    /// </summary>
    public int nextPresent;


    // This function looks for the next available gift box
    public GameObject ReturnNextAvailableGiftBox()
    {
        //  It first checks whether all the boxes have been used. 
        if (allBoxesUsed == false)
        {
                // It checks each boxes and finds the first one that is available.
                if (BoxList[0].GetComponent<XMAS_Present>().isAvailable == true)
                    {
                    // The chain tests indices in ascending order, so the lowest-index free box is
                    // always taken first. Each hit calls CheckBoxAvailable(true), so boxCounter
                    // rises by one for each box handed out.
                    NextAvailableBox = BoxList[0];
                    CheckBoxAvailable(true);
                    }
                else if (BoxList[1].GetComponent<XMAS_Present>().isAvailable == true)
                    {
                    NextAvailableBox = BoxList[1];
                    CheckBoxAvailable(true);
                    }
                    else if (BoxList[2].GetComponent<XMAS_Present>().isAvailable == true)
                    {
                        NextAvailableBox = BoxList[2];
                    CheckBoxAvailable(true);
                }
                else if (BoxList[3].GetComponent<XMAS_Present>().isAvailable == true)
                    {
                        NextAvailableBox = BoxList[3];
                    CheckBoxAvailable(true);
                }
                else if (BoxList[4].GetComponent<XMAS_Present>().isAvailable == true)
                    {
                        NextAvailableBox = BoxList[4];
                    CheckBoxAvailable(true);
                }
                else if (BoxList[5].GetComponent<XMAS_Present>().isAvailable == true)
                    {
                        NextAvailableBox = BoxList[5];
                    CheckBoxAvailable(true);
                }
                else if (BoxList[6].GetComponent<XMAS_Present>().isAvailable == true)
                    {
                        NextAvailableBox = BoxList[6];
                    CheckBoxAvailable(true);
                }
                else if (BoxList[7].GetComponent<XMAS_Present>().isAvailable == true)
                    {
                        NextAvailableBox = BoxList[7];
                    CheckBoxAvailable(true);
                }
                else if (BoxList[8].GetComponent<XMAS_Present>().isAvailable == true)
                    {
                        NextAvailableBox = BoxList[8];
                    CheckBoxAvailable(true);
                }
                else if (BoxList[9].GetComponent<XMAS_Present>().isAvailable == true)
                    {
                        NextAvailableBox = BoxList[9];
                    CheckBoxAvailable(true);
                }
                else if (BoxList[10].GetComponent<XMAS_Present>().isAvailable == true)
                    {
                        NextAvailableBox = BoxList[10];
                    CheckBoxAvailable(true);
                }
                else if (BoxList[11].GetComponent<XMAS_Present>().isAvailable == true)
                    {
                        NextAvailableBox = BoxList[11];
                    CheckBoxAvailable(true);
                }
                else if (BoxList[12].GetComponent<XMAS_Present>().isAvailable == true)
                    {
                        NextAvailableBox = BoxList[12];
                    CheckBoxAvailable(true);
                }
                else if (BoxList[13].GetComponent<XMAS_Present>().isAvailable == true)
                    {
                        NextAvailableBox = BoxList[13];
                    CheckBoxAvailable(true);
                }
                else if (BoxList[14].GetComponent<XMAS_Present>().isAvailable == true)
                    {
                        NextAvailableBox = BoxList[14];
                    CheckBoxAvailable(true);
                }
                else if (BoxList[15].GetComponent<XMAS_Present>().isAvailable == true)
                    {
                        NextAvailableBox = BoxList[15];
                    CheckBoxAvailable(true);
                }
                else if (BoxList[16].GetComponent<XMAS_Present>().isAvailable == true)
                    {
                        NextAvailableBox = BoxList[16];
                    CheckBoxAvailable(true);
                }
                else if (BoxList[17].GetComponent<XMAS_Present>().isAvailable == true)
                    {
                        NextAvailableBox = BoxList[17];
                    CheckBoxAvailable(true);
                }
                else if (BoxList[18].GetComponent<XMAS_Present>().isAvailable == true)
                    {
                        NextAvailableBox = BoxList[18];
                    CheckBoxAvailable(true);
                }
                else if (BoxList[19].GetComponent<XMAS_Present>().isAvailable == true)
                    {
                        NextAvailableBox = BoxList[19];
                    CheckBoxAvailable(true);
                }
                else if (BoxList[20].GetComponent<XMAS_Present>().isAvailable == true)
                    {
                        NextAvailableBox = BoxList[20];
                    CheckBoxAvailable(true);
                }
                else if (BoxList[21].GetComponent<XMAS_Present>().isAvailable == true)
                    {
                        NextAvailableBox = BoxList[21];
                    CheckBoxAvailable(true);
                }
                else if (BoxList[22].GetComponent<XMAS_Present>().isAvailable == true)
                    {
                        NextAvailableBox = BoxList[22];
                    CheckBoxAvailable(true);
                }
                else if (BoxList[23].GetComponent<XMAS_Present>().isAvailable == true)
                    {
                        NextAvailableBox = BoxList[23];
                    CheckBoxAvailable(true);
                }
                else if (BoxList[24].GetComponent<XMAS_Present>().isAvailable == true)
                    {
                        NextAvailableBox = BoxList[24];
                    CheckBoxAvailable(true);
                }
                else if (BoxList[25].GetComponent<XMAS_Present>().isAvailable == true)
                    {
                        NextAvailableBox = BoxList[25];
                    CheckBoxAvailable(true);
                }
                else if (BoxList[26].GetComponent<XMAS_Present>().isAvailable == true)
                    {
                        NextAvailableBox = BoxList[26];
                    CheckBoxAvailable(true);
                }
                else if (BoxList[27].GetComponent<XMAS_Present>().isAvailable == true)
                    {
                        NextAvailableBox = BoxList[27];
                    CheckBoxAvailable(true);
                }
                else if (BoxList[28].GetComponent<XMAS_Present>().isAvailable == true)
                    {
                        NextAvailableBox = BoxList[28];
                    CheckBoxAvailable(true);
                }
                // Returns the box picked by the chain above; the caller is expected to reveal it,
                // which clears its isAvailable flag.
                return NextAvailableBox;
            }
      // it returns NULL if none are available
      else
        {
            // Reached only when allBoxesUsed is true, so a caller must handle null when every slot
            // is taken.
            return null;
        }
    }
   
    /// <summary>
    /// true counts one more box in use and false frees one. Example with 29 boxes: boxCounter 28
    /// plus one gives 29, which is at least BoxList.Count, so allBoxesUsed turns true. Freeing one
    /// brings it back to 28 and turns the flag off again.
    /// </summary>
    public void CheckBoxAvailable(bool addBox)
    {
        if (addBox == true)
        {
            boxCounter = boxCounter + 1;
        }
        else
        {
            boxCounter = boxCounter - 1;
        }
        // Uses >= rather than ==, so a count that goes past BoxList.Count still reads as full.
        if (boxCounter >= BoxList.Count)
        {
            allBoxesUsed = true;
            TimerButton.UpdateScreen();
        }
        else
        {
            allBoxesUsed = false;
            TimerButton.UpdateScreen();
        }
    }

    /// <summary>
    /// Picks a present index in 0..PresentList.Count-1, since Random.Range with int arguments
    /// excludes the upper bound, and records it as the newest entry in LastFiveGifts.
    /// </summary>
    public void SelectNextGift()
    {
        nextPresent = Random.Range(0, PresentList.Count);
        // Redraws until the index matches none of the five stored picks; slot k counts only while
        // the list holds more than k presents, so one is always left. Example with 10 presents
        // and history {3, 7, 1000, 1000, 1000}: a draw of 7 is rejected, and a draw of 4 is kept.
        while((nextPresent == LastFiveGifts[1] && PresentList.Count > 1)||(nextPresent == LastFiveGifts[2] && PresentList.Count > 2) || (nextPresent == LastFiveGifts[3] && PresentList.Count > 3) || (nextPresent == LastFiveGifts[4] && PresentList.Count > 4) || (nextPresent == LastFiveGifts[5] && PresentList.Count > 5))
        {
            nextPresent = Random.Range(0, PresentList.Count);
        }
        // The history is shifted from slot 5 downward so that each value is copied before it is
        // overwritten. Continuing the example, the history becomes {4, 3, 7, 1000, 1000}, and the
        // oldest value drops off.
        LastFiveGifts[5] = LastFiveGifts[4];
        LastFiveGifts[4] = LastFiveGifts[3];
        LastFiveGifts[3] = LastFiveGifts[2];
        LastFiveGifts[2] = LastFiveGifts[1];
        LastFiveGifts[1] = nextPresent;
    }
}
