/*
 * Turns each new serial line into a list of floats on the main thread, clearing the reader's
 * updated flag so each line is parsed once.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class MessageHandler : MonoBehaviour
{
    public List<float> values = new List<float>();
    SerialHandler serialHandler;

    // Start is called before the first frame update
    void Start()
    {
        serialHandler = GetComponent<SerialHandler>();
    }

    // Update is called once per frame
    void Update()
    {
        if(serialHandler.updated){
            
            serialHandler.updated = false;

            string[] value = serialHandler.message.Split();
            
            values.Clear();

            // The final whitespace-separated token is never parsed, and unparsable tokens are
            // dropped, shifting later values to lower indices.
            for(int i=0;i<value.Length-1;i++)
            {
                float val;
                if(float.TryParse(value[i],NumberStyles.Float,CultureInfo.InvariantCulture,out val)){
                    values.Add(val);
                }
            }

        }
    }
}
