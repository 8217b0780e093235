/*
 * Hands out up to six pre-placed toilet paper sheets, one per DispenseSheet call, in reverse
 * order. leftInPool picks the sheet, so the first call uses Sheet06, the next Sheet05, and so on
 * down to Sheet01. Each chosen sheet is activated, moved to this object's position and sent
 * OnTouchEnded on its Prop_Controller, and then the count drops by one.
 */
using UnityEngine;

public class TEMP_ToiletPaperPool : MonoBehaviour
{
    // Placeholder script to serve toilet roll sheets based on order of use



    public GameObject Sheet01;
    public GameObject Sheet02;
    public GameObject Sheet03;
    public GameObject Sheet04;
    public GameObject Sheet05;
    public GameObject Sheet06;

    /// <summary>
    /// At 0 or any value outside 1 to 6 no case matches, so further calls do nothing.
    /// </summary>
    public int leftInPool = 6;

    public void DispenseSheet()
    {
        switch (leftInPool)
        {
            case 1:
                Sheet01.SetActive(true);
                Sheet01.transform.position = gameObject.transform.position;
                // Only the last sheet also has its Rigidbody2D switched to non-kinematic, so
                // physics moves it.
                Sheet01.GetComponent<Rigidbody2D>().isKinematic = false;
                Sheet01.GetComponent<Prop_Controller>().OnTouchEnded();
                leftInPool--;
                break;
            case 2:
                Sheet02.SetActive(true);
                Sheet02.transform.position = gameObject.transform.position;
                Sheet02.GetComponent<Prop_Controller>().OnTouchEnded();
                leftInPool--;
                break;
            case 3:
                Sheet03.SetActive(true);
                Sheet03.transform.position = gameObject.transform.position;
                Sheet03.GetComponent<Prop_Controller>().OnTouchEnded();
                leftInPool--;
                break;
            case 4:
                Sheet04.SetActive(true);
                Sheet04.transform.position = gameObject.transform.position;
                Sheet04.GetComponent<Prop_Controller>().OnTouchEnded();
                leftInPool--;
                break;
            case 5:
                Sheet05.SetActive(true);
                Sheet05.transform.position = gameObject.transform.position;
                Sheet05.GetComponent<Prop_Controller>().OnTouchEnded();
                leftInPool--;
                break;
            case 6:
                Sheet06.SetActive(true);
                Sheet06.transform.position = gameObject.transform.position;
                Sheet06.GetComponent<Prop_Controller>().OnTouchEnded();
                leftInPool--;
                break;

        }
    }
}
