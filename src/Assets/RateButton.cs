/*
 * Steps the reader's baud rate through a fixed list on each click, restarting the reader and
 * showing the new rate on the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateButton : MonoBehaviour
{
    SerialHandler serialHandler;
    public GameObject handler;
    /// <summary>
    /// Index 1 makes the label first read 115200, so clicks go 230400, then 9600.
    /// </summary>
    int ratenum = 1;
    private int[] rates = {9600, 115200,230400};
    // Start is called before the first frame update
    void Start()
    {
        serialHandler = handler.GetComponent<SerialHandler>();
        GetComponentInChildren<Text>().text = rates[ratenum].ToString();
    }

    public void OnClick(){
        if(ratenum >= rates.Length - 1){
            ratenum = 0;
        }else{
            ratenum += 1;
        }

       serialHandler.SetRate(rates[ratenum]);
       serialHandler.ReadStart();

        GetComponentInChildren<Text>().text = rates[ratenum].ToString();
    }
}
