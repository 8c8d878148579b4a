/*
 * Steps the serial port name from COM1 to COM9 on each click, restarting the reader and updating
 * the button label.
 */
using UnityEngine;
using UnityEngine.UI;

public class PortButton : MonoBehaviour
{
    SerialHandler serialHandler;
    public GameObject handler;
    
    int portnum = 1;
    // Start is called before the first frame update
    void Start()
    {
        serialHandler = handler.GetComponent<SerialHandler>();
        GetComponentInChildren<Text>().text = "COM"+portnum.ToString();
    }

    public void OnClick(){
        // The label starts at COM1, so the first click opens COM2.
        if(portnum >= 9){
            portnum = 1;
        }else{
            portnum += 1;
        }

       serialHandler.SetPort("COM"+portnum.ToString());
       serialHandler.ReadStart();

        GetComponentInChildren<Text>().text = "COM"+portnum.ToString();
    }
}
